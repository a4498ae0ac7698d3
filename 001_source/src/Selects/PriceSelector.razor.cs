using Microsoft.AspNetCore.Components;

namespace Phoenix.Base.Frontend.Components.Selects
{
    public class PriceSelector : ComponentBase
    {

    }
}
