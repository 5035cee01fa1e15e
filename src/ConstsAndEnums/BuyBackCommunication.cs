namespace EigenbelegToolAlpha.ConstsAndEnums
{
    /// <summary>
    /// Messages to Back Market buy-back customers (LogicHelper translates them to French for a
    /// French return address).
    /// </summary>
    public class BuyBackCommunication
    {
        public static string imeiNotIdentifiableMessage =
            "Hallo, dein Gerät ist bei uns angekommen. Leider konnten wir die IMEI nicht auslesen, weil das Gerät noch mit einem Konto verbunden ist. " +
            "Bitte entferne das Gerät aus deinem Konto (z. B. \"Mein iPhone suchen\" / iCloud) und gib uns kurz Bescheid. Danach setzen wir die Bearbeitung fort.";

        public static string receivedSimCardMessage =
            "Hallo, in deinem Gerät befand sich noch eine SIM-Karte. Wir haben sie entnommen und bewahren sie für dich auf. " +
            "Bitte teile uns mit, ob wir sie dir zurücksenden oder vernichten sollen.";
    }
}
