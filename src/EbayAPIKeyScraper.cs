/*
 * Drives a Chrome session through the eBay developer sign-in, copies an OAuth user token from the
 * page through the system clipboard, and writes it into the `Config` table by way of DBManager.
 * Execute signs in first if the sign-in page appears, then loops without returning: it reopens the
 * sign-in URL, signs in again when needed, opens the OAuth token view and uploads the copied
 * value. All steps share one browser session, so each step depends on the page the previous one
 * left open. Fixed sleeps stand in for page-load waits throughout.
 */
using EigenbelegToolAlpha;
using MySql.Data.MySqlClient;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using System;
using System.Net.Http;
using System.Threading;
using System.Windows;

public class EbayAPIKeyScraper
{
    private readonly IWebDriver _driver;
    private DBManager _dbManager;


    /// <summary>
    /// The return_to query sends the browser on to the production OAuth user-token view once signed
    /// in, so loading this URL while already signed in shows the token page instead of the form.
    /// </summary>
    private const string EbayLoginUrl = "https://developer.ebay.com/signin?return_to=%2Fmy%2Fauth%2F%3Fenv%3Dproduction%26index%3D0%26auth_type%3Doauth";

    /// <summary>
    /// The window size is set so that the desktop layout is rendered for the element lookups below.
    /// </summary>
    public EbayAPIKeyScraper()
    {
        var options = new ChromeOptions();
        options.AddArgument("--window-size=1920,1080");
        _driver = new ChromeDriver(options);
        _dbManager = new DBManager();
    }

    public void Execute()
    {
        // The value is in milliseconds: 3,000,000 ms is 50 minutes between token refreshes.
        int sleepTime = 3000000;
        if (IsLoginPage())
        {
            LoginProcedure();
            Thread.Sleep(60 * 1000);
        }
        
        while(true)
        {
            // IsLoginPage reloads the sign-in URL each pass, so every iteration starts from the
            // same page.
            if (IsLoginPage())
            {
                LoginProcedure();
            }
           
            ClickOAuthSignIn();
            Thread.Sleep(10000);
            CheckIfMyKeysPage();
            GetAndUploadKey();
            Thread.Sleep(sleepTime);
        }
    }

    /// <summary>
    /// Switches to the User Tokens tab and the OAuth option, then clicks sign-in again; only
    /// missing elements are caught, so any other driver error goes up to Execute.
    /// </summary>
    public void CheckIfMyKeysPage()
    {
        try
        {
            _driver.FindElement(By.XPath("//a[@href='/my/auth/?env=production&index=0' and text()='User Tokens']")).Click();
            Console.WriteLine("Navigated to User Tokens page.");
            Thread.Sleep(5000);

            _driver.FindElement(By.XPath("//label[@for='s0-1-28-7-60-9-72-auth-type-oauth']")).Click();
            Console.WriteLine("Selected OAuth option.");

            ClickOAuthSignIn();
            Thread.Sleep(10000);
        }
        catch (NoSuchElementException)
        {
            Console.WriteLine("User Tokens link or OAuth label not found.");
        }
    }

    /// <summary>
    /// The developer login and the shop login run in this order, with waits so that each page can
    /// load before its fields are looked up.
    /// </summary>
    private void LoginProcedure()
    {
        Login("<EBAY_DEVELOPER_USERNAME>", "<EBAY_DEVELOPER_PASSWORD>");
        Thread.Sleep(10000);
        ClickOAuthSignIn();
        Thread.Sleep(10000);
        ShopLogin("<SHOP_USERNAME>", "<SHOP_PASSWORD>");
        Thread.Sleep(10000);
    }

    private void GetAndUploadKey()
    {
        try
        {
            _driver.FindElement(By.Id("")).Click();
            Thread.Sleep(1000);
            // The click is expected to put the token on the clipboard; if no text is there,
            // nothing is written to the database.
            if (Clipboard.ContainsText())
            {
                UploadKeyToDB(Clipboard.GetText());
            }
            else
            {
                Console.WriteLine("Clipboard is empty or not accessible.");
            }
        }
        catch (NoSuchElementException)
        {
            Console.WriteLine("Copy button not found.");
        }
    }

    private void UploadKeyToDB(string key)
    {
        // A null key becomes an empty string; otherwise the value is escaped because it is placed
        // inside a single-quoted SQL literal.
        string safeKey = key == null ? string.Empty : MySqlHelper.EscapeString(key);
        // If no row has `Typ` 'EbayApiToken', the UPDATE changes nothing and no row is added.
        string query = $"UPDATE `Config` SET `Nummer`= '{safeKey}' WHERE `Typ`= 'EbayApiToken'";
        _dbManager.ExecuteQuery(query);
    }

    public void ClickOAuthSignIn()
    {
        try
        {
            _driver.FindElement(By.Id("")).Click();
            Console.WriteLine("Clicked OAuth sign-in button.");
        }
        catch (NoSuchElementException)
        {
            Console.WriteLine("OAuth sign-in button not found.");
        }
    }

    /// <summary>
    /// Fills in the username first and continues; the password field is looked up only after the
    /// five-second wait, because it appears on the next page. A missing element ends the attempt at
    /// that step.
    /// </summary>
    public void ShopLogin(string username, string password)
    {
        try
        {
            var usernameField = _driver.FindElement(By.Id("userid"));
            var signinButton = _driver.FindElement(By.Id("signin-continue-btn"));

            usernameField.SendKeys(username);
            signinButton.Click();
            Thread.Sleep(5000);

            var passwordField = _driver.FindElement(By.Id("pass"));
            var finalSigninButton = _driver.FindElement(By.Id(""));

            passwordField.SendKeys(password);
            finalSigninButton.Click();

            Console.WriteLine("Shop login attempt made.");
        }
        catch (NoSuchElementException)
        {
            Console.WriteLine("Shop login elements not found.");
        }
    }

    public bool IsLoginPage()
    {
        _driver.Navigate().GoToUrl(EbayLoginUrl);
        Thread.Sleep(3000);
        try
        {
            var loginHeader = _driver.FindElements(By.XPath("//h4[contains(text(),'Sign in to your eBay Developers Program account')]"));
            // FindElements returns an empty collection when nothing matches, so the count alone
            // decides the result.
            return loginHeader.Count > 0;
        }
        catch (NoSuchElementException)
        {
            return false;
        }
    }

    public void Login(string username, string password)
    {
        // This check navigates again, so Login always works on a freshly loaded sign-in page.
        if (!IsLoginPage())
        {
            return;
        }

        // These lookups are not caught here, so a missing field throws out to the caller.
        var usernameField = _driver.FindElement(By.Id("s0-1-28-3-1-7[0]-4-s0-1-28-3-1-7[0]-4-subject"));
        var passwordField = _driver.FindElement(By.Id("s0-1-28-3-1-7[0]-4-s0-1-28-3-1-7[0]-4-password"));
        var loginButton = _driver.FindElement(By.Id("s0-1-28-3-1-7[0]-4-signin-button"));

        usernameField.SendKeys(username);
        passwordField.SendKeys(password);
        loginButton.Click();
    }

    /// <summary>
    /// Quit closes the browser and ends the driver session before the driver object is disposed.
    /// </summary>
    public void Dispose()
    {
        _driver.Quit();
        _driver.Dispose();
    }
}
