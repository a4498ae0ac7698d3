using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Common;

public partial class Footer : ComponentBase
{
  
}
