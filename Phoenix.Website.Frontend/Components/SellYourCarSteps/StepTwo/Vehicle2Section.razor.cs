/*
 * Razor component code-behind that takes a SubmissionDto from its parent as a parameter and gets
 * an IDOMWindowService through dependency injection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Components.Forms;
using Phoenix.Base.Frontend.Components.Inputs;
using Phoenix.Base.Frontend.Components.Selects;
using Phoenix.Base.Shared.Services;
using Phoenix.Core.Entities.Implementations.Listings.Vehicles;
using Phoenix.Website.Shared.Dtos.SellYourCar;

namespace Phoenix.Website.Frontend.Components.SellYourCarSteps.StepTwo
{
    public partial class Vehicle2Section : ComponentBase
    {
        /// <summary>
        /// Set by the parent component through the Model attribute.
        /// </summary>
        [Parameter]
        public required SubmissionDto Model { get; set; }

        /// <summary>
        /// Blazor fills this after construction, so it is still null inside a constructor.
        /// </summary>
        [Inject]
        protected IDOMWindowService DOMWindowService { get; set; }
    }
}
