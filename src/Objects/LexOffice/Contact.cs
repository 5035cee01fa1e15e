/*
 * Contact data: a Person name, a note, a version and roles, where ContactRoles wraps an optional
 * CustomerRole.
 */
namespace EigenbelegToolAlpha.Objects.LexOffice
{
    public class Contact
    {
        public int Version { get; set; }
        public ContactRoles Roles { get; set; }
        public Person Person { get; set; }
        public string Note { get; set; }
    }

    public class ContactRoles
    {
        public CustomerRole Customer { get; set; }
    }

    /// <summary>
    /// It has no members, so an instance serializes as {}, and only presence versus null carries
    /// meaning.
    /// </summary>
    public class CustomerRole
    {
        // Leere Klasse für Customer Rolle
    }

    public class Person
    {
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
