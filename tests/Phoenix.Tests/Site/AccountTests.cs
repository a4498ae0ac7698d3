/*
 * Runs whole account flows against a test backend through the site's real frontend components. It
 * opens the sign dialog at a chosen step, types into it, and checks both the rendered markup and
 * the backend's Store. The backend writes outgoing e-mails and text messages to its log, so a
 * capturing logger provider collects every formatted line into a queue. Logged pulls links and
 * codes out of that queue with a regex, as a person would read them. Asynchronous results are
 * awaited either with bUnit's WaitForAssertionAsync or with WaitUntil, which polls a Store
 * condition for up to ten seconds.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Phoenix.Base.Frontend.Components.Dialogs;
using Phoenix.Base.Frontend.Services;
using Phoenix.Base.Shared.Services;
using Phoenix.Website.Frontend.Clients;
using Phoenix.Website.Frontend.Common;
using Phoenix.Website.Frontend.Components;
using Phoenix.Website.Frontend.Components.Dialogs;
using Phoenix.Website.Frontend.Components.Modals;
using Phoenix.Website.Frontend.Components.Profile;
using Phoenix.Website.Frontend.Enums;
using Phoenix.Website.Frontend.Pages;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared;
using Phoenix.Website.Shared.Data;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Settings;

namespace Phoenix.Tests.Site;

/// <summary>Account: sign up, sign in and out, e-mail verification, passwords, phone, single sign-on.</summary>
public class AccountTests : SiteTest
{
    /// <summary>
    /// Shared by the capturing logger, which may write from other threads, and by Logged and the
    /// assertions, which read it.
    /// </summary>
    private readonly ConcurrentQueue<string> _log = new();

    /// <summary>
    /// The provider goes on the backend's logger factory, so messages the backend logs land in
    /// _log.
    /// </summary>
    public AccountTests()
    {
        // the stand-in writes e-mails and text messages to its log: read them there, as a person would
        Backend.Services.GetRequiredService<ILoggerFactory>().AddProvider(new LogCapture(_log));
    }

    private UserService Users => Services.GetRequiredService<UserService>();

    [Fact]
    public async Task A_new_person_signs_up_and_then_signs_in()
    {
        JSInterop.Setup<string>("Interop.ReCaptcha.ExecuteAsync").SetResult(await ReCaptchaTokenAsync("recaptcha-v3-stand-in"));
        var dialog = OpenSignDialog(SignDialogStep.SignUp);
        await FillSignUp(dialog, "dee@example.com", "dee_dawson");

        dialog.Find("[data-testid=sign-up-button]").Click();

        await dialog.WaitForAssertionAsync(() => Assert.Contains("Welcome!", dialog.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal("dee_dawson", Users.User?.Username);
        // Signing up signs the person in but leaves the e-mail address unverified.
        Assert.False(Store.FindUser("dee@example.com")!.User.IsEmailAddressVerified);

        await dialog.InvokeAsync(Users.SignOutAsync);
        // After sign-out the auth client's info call fails, showing the session is gone on the
        // server too.
        Assert.NotNull((await Services.GetRequiredService<AuthClient>().GetInfoAsync()).Exception);
        var signIn = OpenSignDialog(SignDialogStep.SignIn);
        SignInThrough(signIn, "dee@example.com", "Dawson#2026");
        await signIn.WaitForAssertionAsync(() => Assert.Equal("dee_dawson", Users.User?.Username), TimeSpan.FromSeconds(10));
        Assert.Equal("dee_dawson", (await Services.GetRequiredService<AuthClient>().GetInfoAsync()).Value.Username);
    }

    [Fact]
    public async Task A_taken_email_or_username_is_refused()
    {
        Store.AddUser(new SignUpDto { Email = "dee@example.com", Username = "dee_dawson", Password = "Dawson#2026" });
        var known = Store.Users.Count;
        var dialog = OpenSignDialog(SignDialogStep.SignUp);
        await FillSignUp(dialog, "ann@example.com", "dee_dawson");

        // as the person types: both availability checks answer "taken"
        await dialog.WaitForAssertionAsync(() =>
        {
            Assert.Contains("E-mail not available.", dialog.Markup);
            Assert.Contains("Username not available.", dialog.Markup);
        }, TimeSpan.FromSeconds(10));

        // no v3 token could be had: the backend refuses it and the page falls back to the v2 "I'm not a robot" box
        dialog.Find("[data-testid=sign-up-button]").Click();
        // No v3 interop result is set up in this test, so the first click ends with the sign-up
        // button disabled until a v2 token arrives.
        await dialog.WaitForAssertionAsync(() => Assert.True(dialog.Find("[data-testid=sign-up-button]").HasAttribute("disabled")), TimeSpan.FromSeconds(10));
        var v2Token = await ReCaptchaTokenAsync("recaptcha-v2-stand-in");
        await dialog.InvokeAsync(() => dialog.FindComponent<ReCaptchaV2>().Instance.HandleReCaptchaCallback(v2Token));

        // with a good token the backend refuses the taken e-mail
        dialog.Find("[data-testid=sign-up-button]").Click();
        await dialog.WaitForAssertionAsync(() => Assert.Contains("The email is already taken.", dialog.Markup), TimeSpan.FromSeconds(10));
        Assert.Null(Users.User);
        // The refused sign-up adds no user and leaves no one signed in.
        Assert.Equal(known, Store.Users.Count);
    }

    [Fact]
    public async Task A_wrong_password_is_refused()
    {
        var dialog = OpenSignDialog(SignDialogStep.SignIn);

        // The last character differs from the password this user has elsewhere in these tests
        // ("Bidder123!").
        SignInThrough(dialog, "ann@example.com", "Bidder123?");

        await dialog.WaitForAssertionAsync(() => Assert.Contains("The email or password is incorrect", dialog.Markup), TimeSpan.FromSeconds(10));
        Assert.Null(Users.User);
    }

    [Fact]
    public async Task The_email_is_verified_through_the_logged_link()
    {
        // The cy user is Store user 3, as the later FindUser(3) checks show.
        await Users.SignInAsync(new SignInDto { Email = "cy@example.com", Password = "Newbie123!" });
        var dialog = OpenSignDialog(SignDialogStep.VerifyEmail);
        await dialog.WaitForAssertionAsync(() => Assert.Contains("We sent a verification link to: <span>cy@example.com", dialog.Markup), TimeSpan.FromSeconds(10));
        var link = Logged(@"verify your e-mail address: (\S+)");

        // within the 30 seconds since the last e-mail (GetLastSentEmailDate), opening the step again sends none
        var again = OpenSignDialog(SignDialogStep.VerifyEmail);
        // The second outlet's markup holds the sentence twice, yet the log still has only one
        // verification e-mail.
        await again.WaitForAssertionAsync(() => Assert.Equal(2, Regex.Matches(again.Markup, "We sent a verification link").Count), TimeSpan.FromSeconds(10));
        Assert.Single(_log, l => l.Contains("verify your e-mail address"));

        // Only the path and query of the logged link are used, so navigation stays inside the test
        // host; the loading page then performs the verification.
        Services.GetRequiredService<NavigationManager>().NavigateTo(new Uri(link).PathAndQuery);
        Render<EmailVerificationLoadingPage>();

        await WaitUntil(() => Store.FindUser(3)!.User.IsEmailAddressVerified);
        Assert.Contains(Services.GetRequiredService<AlertService>().Alerts, a => a.Message == "Your email has been verified successfully!");
    }

    [Fact]
    public async Task A_forgotten_password_is_reset_through_the_logged_link_and_the_new_one_signs_in()
    {
        var dialog = OpenSignDialog(SignDialogStep.SignIn);
        dialog.Find("[data-testid=forgot-password-button]").Click();
        dialog.Find("[data-testid=email-input-wrapper] input").Input("cy@example.com");
        dialog.Find("[data-testid=send-reset-link-button]").Click();
        await dialog.WaitForAssertionAsync(() => Assert.Contains("Reset password link was sent", dialog.Markup), TimeSpan.FromSeconds(10));

        var link = new Uri(Logged(@"reset your password: (\S+)")).PathAndQuery;
        await dialog.InvokeAsync(() => Services.GetRequiredService<NavigationManager>().NavigateTo(link));
        // The outlet must exist before HomePage renders, so the reset-password dialog that the
        // page opens from the link has somewhere to appear.
        var home = Render<DialogOutlet>();
        Render<HomePage>();
        await home.WaitForAssertionAsync(() => home.Find("[data-testid=reset-password-dialog]"), TimeSpan.FromSeconds(10));
        home.Find("[data-testid=new-password-input-wrapper] input").Input("Cy#Renewed2027");
        home.Find("[data-testid=confirm-password-input-wrapper] input").Input("Cy#Renewed2027");
        home.Find("[data-testid=reset-password-button]").Click();
        await WaitUntil(() => Store.FindUser(3)!.Password == "Cy#Renewed2027");

        // After the reset the old password is refused and the new one signs in.
        Assert.NotNull((await home.InvokeAsync(() => Users.SignInAsync(new SignInDto { Email = "cy@example.com", Password = "Newbie123!" }))).Exception);
        Assert.Null((await home.InvokeAsync(() => Users.SignInAsync(new SignInDto { Email = "cy@example.com", Password = "Cy#Renewed2027" }))).Exception);
    }

    [Fact]
    public async Task The_password_is_changed_only_with_the_current_one()
    {
        await Users.SignInAsync(new SignInDto { Email = "ann@example.com", Password = "Bidder123!" });
        var dialog = Render<DialogOutlet>();
        Render<ChangePasswordDialog>(p => p.Add(x => x.IsVisible, true));

        // Fills and submits the change-password dialog, with only the current password varying
        // between calls.
        void Change(string current)
        {
            dialog.Find("[data-testid=current-password-input] input").Input(current);
            dialog.Find("[data-testid=new-password-input] input").Input("Ann#Changed2027");
            dialog.Find("[data-testid=confirm-password-input] input").Input("Ann#Changed2027");
            dialog.Find("[data-testid=change-password-button]").Click();
        }

        Change("Bidder123?");
        await dialog.WaitForAssertionAsync(() => Assert.Contains("The current password is incorrect.", dialog.Markup), TimeSpan.FromSeconds(10));
        // The refused change leaves the stored password as it was.
        Assert.Equal("Bidder123!", Store.FindUser(1)!.Password);

        Change("Bidder123!");
        await dialog.WaitForAssertionAsync(() => Assert.Contains(Services.GetRequiredService<AlertService>().Alerts, a => a.Message == "Your password was changed successfully."), TimeSpan.FromSeconds(10));
        Assert.Equal("Ann#Changed2027", Store.FindUser(1)!.Password);
    }

    [Fact]
    public async Task The_phone_is_verified_by_the_right_code_and_not_by_a_wrong_one()
    {
        await Users.SignInAsync(new SignInDto { Email = "cy@example.com", Password = "Newbie123!" });
        var box = Render<VerifyPhoneBox>();
        // The number is typed without a country prefix; the Store and the logged text message show
        // it with the +971 prefix.
        box.Find("[data-testid=phone-number-input] input").Input("501234567");
        box.Find("[data-testid=verify-phone-button]").Click();
        await box.WaitForAssertionAsync(() => box.Find("[data-testid=verification-code-box-input]"), TimeSpan.FromSeconds(10));
        var code = Logged(@"Text message to \+971501234567: your verification code is (\d+)");
        Assert.Equal("+971501234567", Store.FindUser(3)!.User.Phone!.ToString());
        // Renders an outlet and the confirm dialog side by side so the dialog has an outlet to
        // appear in.
        var confirm = Render(b => { b.OpenComponent<DialogOutlet>(0); b.CloseComponent(); b.OpenComponent<ConfirmPhoneDialog>(1); b.CloseComponent(); });
        // ShowAsync's task is discarded, so the test goes on to inspect the dialog without waiting
        // on that task.
        await confirm.InvokeAsync(() => { _ = confirm.FindComponent<ConfirmPhoneDialog>().Instance.ShowAsync(); });
        confirm.WaitForAssertion(() => Assert.Equal("+971501234567", confirm.Find(".image-with-text.tel").TextContent.Trim())); // where the code went

        // Focuses the first code box and types one digit per box. It waits for each digit to show
        // before moving on, since the component moves focus itself, and typing the last digit
        // submits the code.
        async Task Type(string digits) // into the first box, then on as the focus moves itself to the next one
        {
            IElement Box(int i) => box.FindAll("[data-testid=verification-code-box-input] input")[i];
            await box.InvokeAsync(() => Box(0).Focus());
            for (var i = 0; i < digits.Length; i++)
            {
                await box.InvokeAsync(() => Box(i).Input(digits[i].ToString()));
                if (i < digits.Length - 1) // the last one sends the code
                    await box.WaitForAssertionAsync(() => Assert.Equal(digits[i].ToString(), Box(i).GetAttribute("value")));
            }
        }

        // Each digit becomes the next one modulo 10, so "4729" becomes "5830" and no position
        // matches the real code.
        await Type(string.Concat(code.Select(d => (char)('0' + (d - '0' + 1) % 10)))); // each digit wrong
        await box.WaitForAssertionAsync(() => Assert.Contains(Services.GetRequiredService<AlertService>().Alerts, a => a.Message == "Please enter a valid code."), TimeSpan.FromSeconds(10));
        Assert.False(Store.FindUser(3)!.User.IsPhoneNumberVerified);

        await Type(code);
        await box.WaitForAssertionAsync(() => Assert.Contains("Your phone is verified", box.Markup), TimeSpan.FromSeconds(10));
        Assert.True(Store.FindUser(3)!.User.IsPhoneNumberVerified);
    }

    [Fact]
    public async Task In_single_sign_on_mode_sign_in_and_sign_out_go_through_the_bff()
    {
        // Switching the feature on at runtime makes the nav menu send sign-in and sign-out through
        // the BFF endpoints.
        Services.GetRequiredService<SharedSettings>().Features.SingleSignOn = true; // as the host serves it with --SingleSignOn=true
        ((DOMWindowService)Services.GetRequiredService<IDOMWindowService>()).HandleResize(1280, 900);
        var navigation = Services.GetRequiredService<NavigationManager>();
        var menu = Render<NewNavMenu>();

        menu.Find("[data-testid=sign-in-button-nav-menu]").Click();
        Assert.Equal("/bff/login", new Uri(navigation.Uri).AbsolutePath);

        // the BFF's sign-in form starts the session
        var form = await Http.PostAsync("/bff/login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["email"] = "ann@example.com", ["password"] = "Bidder123!", ["returnUrl"] = "/",
        }));
        Assert.True(form.IsSuccessStatusCode);
        // the page the BFF returns to carries the signed-in person
        Services.GetRequiredService<ApplicationState>().User = (await Services.GetRequiredService<AuthClient>().GetInfoAsync()).Value;

        var signedIn = Render<NewNavMenu>();
        signedIn.Find(".my-profile-wrapper").Click();
        // The sign-out option appears only after the profile dropdown opens, so the click is
        // retried until it succeeds.
        await signedIn.WaitForAssertionAsync(() => signedIn.Find("[data-testid=dropdown-sign-out-option]").Click(), TimeSpan.FromSeconds(10));
        await signedIn.WaitForAssertionAsync(() => Assert.StartsWith("/bff/logout?sid=", new Uri(navigation.Uri).PathAndQuery), TimeSpan.FromSeconds(10));
        // The return URL is "/" in URL-encoded form.
        Assert.EndsWith("&returnUrl=%2F", navigation.Uri);

        // Following the logout URL ends the session, after which the info call fails.
        await Http.GetAsync(new Uri(navigation.Uri).PathAndQuery);
        Assert.True((await Services.GetRequiredService<AuthClient>().GetInfoAsync()).Exception is not null);
    }

    /// <summary>The sign dialog at a step, drawn (as on every page) into MainLayout's DialogOutlet.</summary>
    private IRenderedComponent<DialogOutlet> OpenSignDialog(SignDialogStep step)
    {
        // The outlet is rendered first so the SignDialog, rendered separately, draws into it; the
        // outlet is what the tests query.
        var outlet = Render<DialogOutlet>();
        Render<SignDialog>(p => p.Add(x => x.InitialStep, step).Add(x => x.IsVisible, true));
        return outlet;
    }

    /// <summary>A token from the reCAPTCHA stand-in, as its script gets one for the page.</summary>
    private async Task<string> ReCaptchaTokenAsync(string siteKey) =>
        await (await Http.PostAsync($"/third-party/recaptcha/token?k={siteKey}", null)).Content.ReadAsStringAsync();

    /// <summary>
    /// Waits until the marketing checkbox has settled unticked before filling. It then accepts the
    /// terms and fills the form, blurring the e-mail input after typing it. Every sign-up uses the
    /// same names and password.
    /// </summary>
    private static async Task FillSignUp(IRenderedComponent<DialogOutlet> dialog, string email, string username)
    {
        // Profile/GetCountry knows no country for this caller: the marketing e-mails are offered, not ticked
        await dialog.WaitForAssertionAsync(() => Assert.False(dialog.Find("[data-testid=marketing-checkbox] input").HasAttribute("checked")), TimeSpan.FromSeconds(10));
        dialog.Find("[data-testid=terms-checkbox] input").Change(true);
        dialog.Find("[data-testid=first-name-input] input").Input("Dee");
        dialog.Find("[data-testid=last-name-input] input").Input("Dawson");
        dialog.Find("[data-testid=email-input] input").Input(email);
        dialog.Find("[data-testid=email-input] input").Blur();
        dialog.Find("[data-testid=username-input] input").Input(username);
        dialog.Find("[data-testid=password-input] input").Input("Dawson#2026");
    }

    /// <summary>
    /// Types the credentials, blurs the e-mail field and clicks sign in without waiting; callers
    /// wait for the outcome themselves.
    /// </summary>
    private static void SignInThrough(IRenderedComponent<DialogOutlet> dialog, string email, string password)
    {
        dialog.Find("[data-testid=email-input] input").Input(email);
        dialog.Find("[data-testid=email-input] input").Blur();
        dialog.Find("[data-testid=password-input] input").Input(password);
        dialog.Find("[data-testid=sign-in-button]").Click();
    }

    /// <summary>
    /// Searches the whole captured log and takes the last matching line, so a newer e-mail wins
    /// over an older one. It returns the first capture group and fails the test when nothing
    /// matches.
    /// </summary>
    private string Logged(string pattern)
    {
        var match = _log.Select(l => Regex.Match(l, pattern)).LastOrDefault(m => m.Success);
        Assert.NotNull(match);
        return match.Groups[1].Value;
    }

    /// <summary>
    /// Polls every 100 ms for up to ten seconds. The final assert checks the condition once more,
    /// so a timeout fails the test.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        var end = DateTime.UtcNow.AddSeconds(10);
        while (!condition() && DateTime.UtcNow < end) await Task.Delay(100);
        Assert.True(condition());
    }

    /// <summary>
    /// One object is both provider and logger: every category shares it, and only Information and
    /// higher is recorded. Each entry is stored as its formatted message, and scopes are ignored.
    /// </summary>
    private sealed class LogCapture(ConcurrentQueue<string> lines) : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
        public bool IsEnabled(LogLevel logLevel) => logLevel >= LogLevel.Information;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) =>
            lines.Enqueue(formatter(state, exception));
        public void Dispose() { }
    }
}
