/*
 * Declares an empty class with no properties, fields or methods.
 */
using Phoenix.Base.Shared;
using System.ComponentModel.DataAnnotations;

#nullable enable

public class VerifyPhoneActivity
{
}
