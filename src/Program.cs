using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI;

namespace EigenbelegToolAlpha
{
    internal static class Program
    {
        /// <summary>
        /// The background jobs that `--job Name [args]` runs, each through its class's own run method.
        /// </summary>
        internal static readonly Dictionary<string, Action<string[]>> Jobs = new Dictionary<string, Action<string[]>>
        {
            { "OrderSynchronizationJob", jobArgs => new Services.bg_workers.OrderSynchronizationJob().ExecuteSync() },
            { "OrderCancellationSyncJob", jobArgs => new global::OrderCancellationSyncJob().Execute() },
        };

        [STAThread]
        static int Main(string[] args)
        {
            LoadUserFileManagement();

            if (args.Length >= 2 && args[0] == "--job")
            {
                return RunJob(args[1], args.Skip(2).ToArray());
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (SignInForm signIn = new SignInForm())
            {
                if (signIn.ShowDialog() != DialogResult.OK)
                {
                    return 0;
                }
            }

            // Screens replace each other (the new one opens, then the old one closes), so the
            // program ends when the last form is closed, not with the first one.
            ApplicationContext context = new ApplicationContext();
            Application.Idle += (sender, e) =>
            {
                if (Application.OpenForms.Count == 0)
                {
                    context.ExitThread();
                }
            };
            new UserDashboard().Show();
            Application.Run(context);
            return 0;
        }

        internal static int RunJob(string name, string[] jobArgs)
        {
            if (!Jobs.TryGetValue(name, out var job))
            {
                Console.Error.WriteLine("Unbekannter Job: " + name + ". Jobs: " + string.Join(", ", Jobs.Keys));
                return 1;
            }

            try
            {
                job(jobArgs);
                return 0;
            }
            catch (Exception exc)
            {
                Console.Error.WriteLine(exc);
                return 1;
            }
        }

        /// <summary>
        /// Loads what UserFileManagement holds before a job or the sign-in: the user for automatic
        /// entries and the company's master data (record 1) with its address.
        /// </summary>
        internal static void LoadUserFileManagement()
        {
            UserFileManagement.System = "System";
            UserFileManagement.CurrentUser = UserFileManagement.System;
            UserFileManagement.CurrentUserShort = UserFileManagement.System;
            UserFileManagement.StartWorkTime = DateTime.Now;

            DBManager dbManager = new DBManager();
            MasterData md = new MasterDataService(dbManager).GetMasterDataById(1);
            UserFileManagement.MasterData = md;
            if (md != null)
            {
                UserFileManagement.MasterDataAddress = new AddressService(dbManager).GetAddressById(md.AddressId);
            }
        }
    }
}
