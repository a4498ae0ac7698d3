// Stand-in for Google's reCAPTCHA service, which can't be reached here: it issues the tokens that the reCAPTCHA
// stand-in script (wwwroot/third-party/recaptcha.js) hands the page, for this site's v3 or v2 key; the backend
// stand-in then checks a token the way the real backend asks Google (siteverify): issued for its key, used once.
using Microsoft.AspNetCore.Mvc;
using Phoenix.Website.Backend.Store;

namespace Phoenix.Website.Backend.Controllers;

[Route("third-party/recaptcha")]
public class ReCaptchaController(BackendStore store) : ControllerBase
{
    public const string SiteKeyV3 = "recaptcha-v3-stand-in";
    public const string SiteKeyV2 = "recaptcha-v2-stand-in";

    [HttpPost("token")]
    public IActionResult Token(string k)
    {
        if (k != SiteKeyV3 && k != SiteKeyV2)
            return BadRequest("Invalid site key");
        lock (store.Sync)
            return Content(store.IssueReCaptchaToken(k), "text/plain");
    }
}
