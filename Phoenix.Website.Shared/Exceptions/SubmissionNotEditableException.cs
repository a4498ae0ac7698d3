/*
 * Signals an edit attempt on a submission form that can no longer change.
 */
using System;

namespace Phoenix.Website.Shared.Exceptions;

public class SubmissionNotEditableException : Exception
{
    public SubmissionNotEditableException() : base("The submission form is no longer editable.")
    {
    }
}
