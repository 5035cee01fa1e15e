/*
 * Records one quantity change to an inventory entry, linked by InventoryId, along with its trigger
 * and creation time.
 */
using System;

namespace EigenbelegToolAlpha.Objects
{
    public class InventoryMovement
    {
        public int Id { get; set; }
        public string Trigger { get; set; }
        public int Change { get; set; }
        public DateTime DateCreated { get; set; }
        public int InventoryId { get; set; }
    }
}
