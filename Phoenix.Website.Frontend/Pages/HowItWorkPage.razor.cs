using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Pages
{
	public partial class HowItWorkPage : ComponentBase
	{
	}
}
