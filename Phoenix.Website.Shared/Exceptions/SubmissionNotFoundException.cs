/*
 * Keeps the missing submission's key in SubmissionKey; the message stays the base default.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class SubmissionNotFoundException : Exception
{
    public SubmissionNotFoundException(string submissionKey)
    {
        SubmissionKey = submissionKey;
    }

    public string SubmissionKey { get; }
}
