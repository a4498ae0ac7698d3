/*
 * Signals a second submit of a submission form that was already submitted.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class SubmissionAlreadySubmittedException : Exception
{
    public SubmissionAlreadySubmittedException() : base("The submission form has already been submitted.")
    {
    }
}
