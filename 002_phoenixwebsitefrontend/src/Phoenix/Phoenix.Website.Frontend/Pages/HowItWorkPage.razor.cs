using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Pages
{
	public class HowItWorkPage : ComponentBase
	{
	}
}
