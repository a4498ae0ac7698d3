using Microsoft.AspNetCore.Components;

namespace Phoenix.Website.Frontend.Components.Profile.Bids;

public partial class BidCard : ComponentBase
{
	/// <summary>
	/// Gets or sets the is component set flag.
	/// </summary>
	private bool IsSet { get; set; }

	/// <summary>
	/// Gets or sets the child content.
	/// </summary>
	[Parameter]
	public RenderFragment ChildContent { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is active.
	/// </summary>
	[Parameter]
	public bool IsActive { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is pending.
	/// </summary>
	[Parameter]
	public bool IsPending { set; get; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is review.
	/// </summary>
	[Parameter]
	public bool IsReview { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is approved.
	/// </summary>
	[Parameter]
	public bool IsApproved { set; get; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is accepted.
	/// </summary>
	[Parameter]
	public bool IsAccepted { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is scheduled.
	/// </summary>
	[Parameter]
	public bool IsScheduled { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is declined.
	/// </summary>
	[Parameter]
	public bool IsDeclined { set; get; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is ended.
	/// </summary>
	[Parameter]
	public bool IsEnded { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is unsold.
	/// </summary>
	[Parameter]
	public bool IsUnsold { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the card is withdrawn.
	/// </summary>
	[Parameter]
	public bool IsWithdrawn { get; set; }

	/// <summary>
	/// Gets or sets the class name for the card.
	/// </summary>
	[Parameter]
	public string ClassName { get; set; }

	/// <summary>
	/// Gets or sets the class name for the tab tip.
	/// </summary>
	[Parameter]
	public string TabTipClassName { get; set; }

	/// <summary>
	/// Gets or sets the icon for the tab tip.
	/// </summary>
	[Parameter]
	public string TabTipIcon { get; set; }

	/// <summary>
	/// Gets or sets the text for the tab tip.
	/// </summary>
	[Parameter]
	public string TabTipText { get; set; }

	/// <summary>
	/// Gets or sets the sub text for the tab tip.
	/// </summary>
	[Parameter]
	public string TabTipSubText { get; set; }

	/// <summary>
	/// Gets or sets the title of the card.
	/// </summary>
	[Parameter]
	public string CarTitle { get; set; } = "2020 Mercedes GLE43 AMG Coupe";

	/// <summary>
	/// Gets or sets the image of the card.
	/// </summary>
	[Parameter]
	public string CarImage { get; set; } = "/Assets/Images/Cars/Ford-Mustang.jpg";

	/// <summary>
	/// Gets or sets the distance traveled.
	/// </summary>
	[Parameter]
	public string Distance { get; set; }

	/// <summary>
	/// Gets or sets the unit of distance.
	/// </summary>
	[Parameter]
	public string DistanceUnit { get; set; }

	/// <summary>
	/// Gets or sets the transmission type.
	/// </summary>
	[Parameter]
	public string Transmission { get; set; }

	/// <summary>
	/// Gets or sets the duration of the auction.
	/// </summary>
	[Parameter]
	public string Duration { get; set; } = "Duration";

	/// <summary>
	/// Gets or sets the power in kilowatts.
	/// </summary>
	[Parameter]
	public string PowerKw { get; set; }

	/// <summary>
	/// Gets or sets the power in horsepower.
	/// </summary>
	[Parameter]
	public string PowerHp { get; set; }

	/// <summary>
	/// Gets or sets the fuel type.
	/// </summary>
	[Parameter]
	public string FuelType { get; set; }

	/// <summary>
	/// Gets or sets the first registration date.
	/// </summary>
	[Parameter]
	public string FirstRegistration { get; set; }

	/// <summary>
	/// Gets or sets the title of the card.
	/// </summary>
	[Parameter]
	public string Title { get; set; }

	/// <summary>
	/// Gets or sets the type of the card.
	/// </summary>
	[Parameter]
	public string Tipe { get; set; }

	/// <summary>
	/// Gets or sets the number of the card.
	/// </summary>
	[Parameter]
	public string Number { get; set; }

	/// <summary>
	/// Gets or sets the image of the seller.
	/// </summary>
	[Parameter]
	public string SelerImage { get; set; }

	/// <summary>
	/// Gets or sets the name of the seller.
	/// </summary>
	[Parameter]
	public string SelerName { get; set; }

	/// <summary>
	/// Gets or sets the text of the seller.
	/// </summary>
	[Parameter]
	public string SelerText { get; set; }

	/// <summary>
	/// Gets or sets the icon for the tip.
	/// </summary>
	[Parameter]
	public string TipIcon { get; set; } = "/Assets/Icons/information.svg";

	/// <summary>
	/// Gets or sets the text for the tip.
	/// </summary>
	[Parameter]
	public string TipText { get; set; }

	/// <summary>
	/// Gets or sets the sub text for the tip.
	/// </summary>
	[Parameter]
	public string TipSubText { set; get; }

	/// <summary>
	/// Gets or sets a value indicating whether the car is on auction.
	/// </summary>
	[Parameter]
	public bool IsCarOnAuction { get; set; }
}
