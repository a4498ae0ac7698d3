using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Components.Selects
{
    public partial class PriceSelector : ComponentBase
    {

    }
}
