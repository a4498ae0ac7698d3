/*
 * Holds the state behind a seller questions-and-answers section: two modal flags that separate
 * handlers open and that are closed together, and one hover flag for a user info balloon.
 * SearchPerson builds a span for a name. Mouse-over on the span sets the hover flag, and while the
 * flag is set the span contains a balloon whose mouse-leave callback clears it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Website.Frontend.Components.Dropdowns;

namespace Phoenix.Website.Frontend.Components.Cars.CarAuctionDetails;

public partial class SellerQuestionsAndAnswers : ComponentBase
{
    [Parameter]
    public string SellerName { get; set; } = "";

    [Parameter]
    public string SearchName { get; set; } = "@jdoe42";

    private bool showAnswersModal;
    private bool showQuestionModal;

    private List<int> items = Enumerable.Range(0, 3).ToList();

    /// <summary>
    /// The fragment reads IsMention at render time, so the balloon appears on the rerender after
    /// the mouse-over event. Every span built from this fragment shares the single flag, so
    /// hovering one name opens the balloon under all of them.
    /// </summary>
    public RenderFragment SearchPerson(string name) => builder =>
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "person");
        builder.AddAttribute(2, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, ShowMentionDropdown));
        builder.AddAttribute(3, "b-w74c81de8x");
        builder.AddContent(4, name);
        if (IsMention)
        {
            builder.OpenComponent<UserInfoBalloon>(5);
            builder.AddComponentParameter(6, "OnMouseLeave", (System.Action)HideMentionDropdown);
            builder.CloseComponent();
        }
        builder.CloseElement();
    };

    private bool IsMention
    {
        get;
        set;
    }

    private void ShowMentionDropdown()
    {
        IsMention = true;
    }

    private void HideMentionDropdown()
    {
        IsMention = false;
    }

    private void AnswersModalShow()
    {
        showAnswersModal = true;
    }

    private void QuestionModalShow()
    {
        showQuestionModal = true;
    }

    private void ModalCancel()
    {
        showAnswersModal = false;
        showQuestionModal = false;
    }

    private void ModalOk()
    {
        showAnswersModal = false;
        showQuestionModal = false;
    }
}
