using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;

namespace Phoenix.Base.Frontend.Components.Inputs;

public partial class DictionaryInput : ComponentBase 
{

}
