/*
 * Empty component class with no members and no rendered output.
 */
using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend;

public class _Imports : ComponentBase;
