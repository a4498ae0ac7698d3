/*
 * Enforces a 30-second cooldown between verification emails, using TimerService.Now as the clock
 * and the last send time as its state. The first send fetches the last send date from the server,
 * so the cooldown also counts sends recorded there.
 */
using Microsoft.Extensions.Logging;
using Phoenix.Website.Frontend.Clients;

namespace Phoenix.Website.Frontend.Services;

public class EmailService
{
    private readonly UserService _userService;
    private readonly TimerService _timerService;
    private readonly AuthClient _authClient;
    private readonly ILogger<EmailService> _logger;
    public DateTime LastSentEmailDate { get; private set; } = DateTime.MinValue;

    /// <summary>
    /// Remaining cooldown is last send + 30 s − now, clamped at zero. Sent at 12:00:00 and checked
    /// at 12:00:20, it gives 10 s; checked at 12:00:31, it gives zero, as does DateTime.MinValue.
    /// </summary>
    public TimeSpan TimeUntilNextResend =>
        LastSentEmailDate + _sendCooldown - _timerService.Now <= TimeSpan.Zero
            ? TimeSpan.Zero
            : LastSentEmailDate + _sendCooldown - _timerService.Now;

    public bool CanSend => TimeUntilNextResend == TimeSpan.Zero;

    private readonly TimeSpan _sendCooldown = TimeSpan.FromSeconds(30);

    public EmailService(UserService userService, TimerService timerService, AuthClient authClient, ILogger<EmailService> logger)
    {
        _userService = userService;
        _timerService = timerService;
        _authClient = authClient;
        _logger = logger;
    }

    public async Task<bool> SendVerificationEmailAsync()
    {
        if (_userService.User is null) return false;

        // MinValue means not yet loaded. A failed load leaves MinValue, so the lookup is retried
        // on the next send and the send goes ahead.
        if (LastSentEmailDate == DateTime.MinValue)
        {
            await LoadLastEmailAsync();
        }

        // Within the cooldown nothing is sent, yet true is returned.
        if (!CanSend) return true; // pretend the email got sent

        var result = await _userService.SendVerificationEmailAsync(_userService.User.Email);
        if (result.Exception is not null)
        {
            _logger.LogError("Could not send email {ex}", result.Exception);
            return false;
        }

        LastSentEmailDate = _timerService.Now;
        return true;
    }

    public async Task LoadLastEmailAsync()
    {
        var result = await _authClient.GetLastSentEmailDateAsync();
        if (result.Exception is not null)
        {
            LastSentEmailDate = DateTime.MinValue;
            _logger.LogError("Could not find last sent email {ex}", result.Exception);
            return;
        }

        LastSentEmailDate = result.Value;
    }
}
