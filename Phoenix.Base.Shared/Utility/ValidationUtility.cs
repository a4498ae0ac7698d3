/*
 * Static true-or-false checks for usernames, emails, passwords, personal names and phone numbers,
 * each scanning the string with LINQ and keeping no state. Username and name checks hand
 * per-character rules to private predicates, and IsPasswordValid combines the five flags that
 * CheckPasswordConditions reports separately.
 */
namespace Phoenix.Base.Shared.Utility;

public static class ValidationUtility
{
    public static bool IsUsernameValid(string username)
    {
        if (string.IsNullOrEmpty(username))
        {
            return false;
        }
        // Any character outside the ASCII set below fails, so 'john_doe-1' passes and 'jöhn'
        // fails.
        if (username.Any(ch => !IsUsernameCharValid(ch)))
        {
            return false;
        }
        return true;
    }

    public static bool IsEmailValid(string email)
    {
        // A null email throws here instead of returning false.
        var atIndex = email.IndexOf('@');
        if (atIndex == -1)
        {
            return false;
        }
        var dotIndex = email.LastIndexOf('.');
        if (dotIndex == -1)
        {
            return false;
        }
        if (dotIndex < atIndex)
        {
            return false;
        }
        if (email.Length - dotIndex < 3)
        {
            return false;
        }
        if (email.Any(char.IsWhiteSpace))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Null throws. For 'Abc12!' all five flags are true; for 'abcdef' only the length and
    /// lower-case flags are.
    /// </summary>
    public static (bool isLengthValid, bool hasUpper, bool hasLower, bool hasDigit, bool hasSpecial) CheckPasswordConditions(string password)
    {
        bool isLengthValid = password.Length >= 6;
        bool hasUpper = password.Any(char.IsUpper);
        bool hasLower = password.Any(char.IsLower);
        bool hasDigit = password.Any(char.IsDigit);
        // Spaces and punctuation count as special, since anything that is neither a digit nor a
        // letter qualifies.
        bool hasSpecial = password.Any(x => !char.IsDigit(x) && !char.IsLetter(x));

        return (isLengthValid, hasUpper, hasLower, hasDigit, hasSpecial);

    }

    public static bool IsPasswordValid(string password)
    {
        var (isLengthValid, hasUpper, hasLower, hasDigit, hasSpecial) = CheckPasswordConditions(password);
        if (!isLengthValid)
        {
            return false;
        }
        if (!hasUpper)
        {
            return false;
        }
        if (!hasLower)
        {
            return false;
        }
        if (!hasDigit)
        {
            return false;
        }
        if (!hasSpecial)
        {
            return false;
        }
        return true;
    }

    public static bool IsNameValid(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return false;
        }
        // Requires a letter, so '--' or '.' alone is rejected.
        if (!name.Any(char.IsLetter))
        {
            return false;
        }
        if (name.Any(ch => !IsNameCharValid(ch)))
        {
            return false;
        }
        return true;
    }

    public static bool IsPhoneNumberValid(string phoneNumber)
    {
        if (string.IsNullOrWhiteSpace(phoneNumber))
        {
            return false;
        }
        // Any '+' past index 0, including a second one, fails; only a leading plus is allowed.
        if (phoneNumber.LastIndexOf('+') > 0)
        {
            return false;
        }
        if (phoneNumber.Any(ch => !char.IsDigit(ch) && ch is not ('+' or ' ' or '-' or '(' or ')')))
        {
            return false;
        }
        // Allows 7 to 15 digits inclusive: '+1 (555) 123-4567' has 11 digits and passes, while
        // '123-456' has 6 and fails.
        var digitCount = phoneNumber.Count(char.IsDigit);
        if (digitCount < 7 || digitCount > 15)
        {
            return false;
        }
        return true;
    }

    private static bool IsNameCharValid(char ch)
    {
        if (char.IsLetter(ch))
        {
            return true;
        }
        if (ch is ' ' or '-' or '\'' or '.')
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only ASCII letters and digits qualify, unlike names, which accept any Unicode letter.
    /// </summary>
    private static bool IsUsernameCharValid(char ch)
    {
        if (ch is >= 'a' and <= 'z')
        {
            return true;
        }
        if (ch is >= 'A' and <= 'Z')
        {
            return true;
        }
        if (ch is >= '0' and <= '9')
        {
            return true;
        }
        if (ch is '.' or '_' or '-')
        {
            return true;
        }
        return false;
    }

}
