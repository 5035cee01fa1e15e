// Stand-in for the iFreeiCloud IMEI checks (https://api.ifreeicloud.co.uk, iFreeiCloudAPIHandler): a form POST of
// key, service and imei. Collection in the data file under "ifreeicloud": devices [{imei, object:{…}}]; the device's
// object holds the fields of every check (modelDescription, model, fmiON, blacklistStatus, capacity, color, …), so
// each service is answered {success, response, object, status} from it. An unknown IMEI is answered success=false.
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class IFreeiCloudStandIn
    {
        public static Router Routes(JObject ifree) => new Router()
            .Add("POST", call =>
            {
                var form = call.Form();
                string imei = Encoding.UTF8.GetString(form.FirstOrDefault(p => p.Name == "imei").Content ?? new byte[0]);
                var device = ifree.Find("devices", "imei", imei);
                return Answer.Json(device == null
                    ? new JObject { ["success"] = false, ["response"] = "IMEI not found", ["status"] = "error" }
                    : new JObject { ["success"] = true, ["response"] = "OK", ["object"] = device["object"], ["status"] = "success" });
            });
    }
}
