// Stand-in for the credentials file https://203.0.113.10/app.publish/credentials.json (CredentialsLoader):
// serves the "credentials" object of the data file (shape of Entities.Config.Credentials).
namespace ApiStandIn
{
    public static class CredentialsStandIn
    {
        public static Router Routes(Store store) => new Router()
            .Add("GET credentials.json", call => store.Root["credentials"] == null ? Answer.NotFound() : Answer.Json(store.Root["credentials"]));
    }
}
