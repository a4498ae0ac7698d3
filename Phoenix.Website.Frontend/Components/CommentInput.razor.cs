/*
 * Wraps a rich text editor with mention suggestions for writing comments. Each selection change in
 * the editor asks MentionService for suggestions for the current text, and a MentionsList is shown
 * while any come back. A keydown handler on the wrapping div lets Escape, Enter, Tab and the arrow
 * keys drive that list while it is open. Picking a suggestion rewrites Value through
 * MentionService, reports it to the parent through OnChange, and then moves the editor caret to
 * the end of the inserted mention.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Common.Types;
using Phoenix.Website.Frontend.Components.Comments;
using Phoenix.Website.Frontend.Services;
using Phoenix.Website.Shared.Dtos;
using Phoenix.Website.Shared.Types;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Phoenix.Website.Frontend.Components;
public class CommentInput : ComponentBase
{
  /// <summary>
  /// Filled by the reference capture in BuildRenderTree, so it stays null until the first render
  /// and SelectMentionAsync depends on that render having happened.
  /// </summary>
  private RichTextArea _richTextAreaRef = null;
  /// <summary>
  /// Read when the tree is built, so the value HandleKeyDownAsync sets takes effect through the
  /// next render.
  /// </summary>
  private bool preventDefault = false;
  /// <summary>
  /// Replaced with a new list by HandleSelectionChange but emptied in place by CloseSuggestionList,
  /// and that in-place list is the one handed to MentionsList.
  /// </summary>
  private List<UserMentionSuggestionDto> suggestedUsernames = [];

  [Parameter] public EventCallback<RichText> OnEnterPressed { get; set; }
  [Parameter] public EventCallback OnEscapePressed { get; set; }
  [Parameter] public EventCallback<RichText> OnChange { get; set; }
  [Parameter] public string Placeholder { get; set; } = "";
  [Parameter] public bool AutoFocus { get; set; }
  [Parameter] public int SuggestionLimit { get; set; } = 10;
  /// <summary>
  /// The component writes to this parameter itself in HandleChangeAsync and SelectMentionAsync, so
  /// a parent render that passes a different Value replaces the local text.
  /// </summary>
  [Parameter] public RichText Value { get; set; } = new();

  /// <summary>
  /// Kept within 0 to Count - 1 while suggestions exist, so SelectSuggestionAsync can index the
  /// list directly.
  /// </summary>
  private int selectedSuggestionIndex = 0;

  [Inject] private MentionService MentionService { get; set; }

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    // The sequence numbers are fixed literals because Blazor matches frames by sequence when it
    // diffs renders, and the MentionsList block keeps its numbers whether or not it is emitted.
    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownAsync));
    builder.AddEventPreventDefaultAttribute(2, "onkeydown", preventDefault);

    builder.OpenComponent<RichTextArea>(3);
    builder.AddComponentParameter(4, "TestId", "comment-input-wrapper");
    builder.AddComponentParameter(5, "Placeholder", Placeholder);
    builder.AddComponentParameter(6, "AutoFocus", AutoFocus);
    builder.AddComponentParameter(7, "Value", Value);
    builder.AddComponentParameter(8, "OnChange", EventCallback.Factory.Create<RichText>(this, HandleChangeAsync));
    builder.AddComponentParameter(9, "OnSelectionChange", EventCallback.Factory.Create<Selection>(this, HandleSelectionChange));
    builder.AddComponentParameter(10, "OnEnterPressed", EventCallback.Factory.Create(this, HandleEnterPressedAsync));
    builder.AddComponentReferenceCapture(11, reference => _richTextAreaRef = (RichTextArea)reference);
    builder.CloseComponent();

    // The list is only rendered while there are suggestions, which is also the condition every key
    // branch checks before acting.
    if (suggestedUsernames.Count != 0)
    {
      builder.OpenComponent<MentionsList>(12);
      builder.AddComponentParameter(13, "Suggestions", suggestedUsernames);
      builder.AddComponentParameter(14, "OnSelectedUsername", EventCallback.Factory.Create<UserMentionSuggestionDto>(this, HandleMentionSelectAsync));
      builder.AddComponentParameter(15, "SelectedIndex", selectedSuggestionIndex);
      builder.CloseComponent();
    }

    builder.CloseElement();
  }

  /// <summary>
  /// Refetches suggestions for the current Value and caret, then pulls the index back into range.
  /// For example, an index of 4 with 2 new suggestions becomes Clamp(4, 0, 1) = 1, and with none it
  /// becomes Clamp(4, 0, 0) = 0.
  /// </summary>
  private async Task HandleSelectionChange(Selection selection)
  {
    suggestedUsernames = await MentionService.GetMentionSuggestionsAsync(Value, selection, SuggestionLimit);
    selectedSuggestionIndex = Math.Clamp(selectedSuggestionIndex, 0, Math.Max(0, suggestedUsernames.Count - 1));
  }

  private async Task HandleKeyDownAsync(KeyboardEventArgs e)
  {
    // Reset on every key so a key that was handled earlier does not stay blocked.
    preventDefault = false;
    // Any modifier skips all handling, so Shift+Enter and similar combinations reach the editor
    // unchanged.
    if (e.CtrlKey || e.ShiftKey || e.AltKey)
      return;

    switch (e.Key)
    {
      case "Escape":
        CloseSuggestionList();
        await OnEscapePressed.InvokeAsync();
        break;

      case "Enter":
      case "Tab":
        // Without suggestions, Enter and Tab fall through to the editor, where Enter reaches
        // HandleEnterPressedAsync instead.
        if (suggestedUsernames.Count == 0)
          break;
        preventDefault = true;
        await SelectSuggestionAsync();
        break;

      case "ArrowUp":
        if (suggestedUsernames.Count == 0)
          break;
        preventDefault = true;
        // Clamped, not wrapped. With 3 suggestions at index 0, ArrowUp gives Clamp(-1, 0, 2) = 0,
        // and at index 2 ArrowDown gives Clamp(3, 0, 2) = 2.
        selectedSuggestionIndex = Math.Clamp(selectedSuggestionIndex - 1, 0, suggestedUsernames.Count - 1);
        break;

      case "ArrowDown":
        if (suggestedUsernames.Count == 0)
          break;
        preventDefault = true;
        selectedSuggestionIndex = Math.Clamp(selectedSuggestionIndex + 1, 0, suggestedUsernames.Count - 1);
        break;

      default:
        preventDefault = false;
        break;
    }
  }

  /// <summary>
  /// Only called once the list is known to be non-empty, and it relies on the clamping elsewhere to
  /// keep the index valid.
  /// </summary>
  private async Task SelectSuggestionAsync()
  {
    var selectedSuggestion = suggestedUsernames[selectedSuggestionIndex];
    await SelectMentionAsync(selectedSuggestion);
  }

  private async Task HandleChangeAsync(RichText value)
  {
    Value = value;
    await this.OnChange.InvokeAsync(Value);
  }

  /// <summary>
  /// While suggestions are open, Enter is meant for choosing a mention, so submission to the parent
  /// is suppressed.
  /// </summary>
  private async Task HandleEnterPressedAsync()
  {
    if (suggestedUsernames.Count != 0)
      return;
    await OnEnterPressed.InvokeAsync(Value);
  }

  private async Task HandleMentionSelectAsync(UserMentionSuggestionDto selectedSuggestion)
  {
    await SelectMentionAsync(selectedSuggestion);
  }

  /// <summary>
  /// SelectMention returns the new text and the position just after the mention, which becomes a
  /// collapsed caret. Each Task.Delay(1) yields so pending renders of the new Value can run before
  /// the caret is set.
  /// </summary>
  private async Task SelectMentionAsync(UserMentionSuggestionDto selectedSuggestion)
  {
    Value = MentionService.SelectMention(Value, selectedSuggestion, out var endIndex);
    await this.OnChange.InvokeAsync(Value);
    await Task.Delay(1);
    await _richTextAreaRef.SetSelectionAsync(endIndex, endIndex);
    selectedSuggestionIndex = 0;
    await Task.Delay(1);
    await _richTextAreaRef.SetSelectionAsync(endIndex, endIndex);
  }

  /// <summary>
  /// StateHasChanged is needed because the list is cleared in place rather than through a Blazor
  /// event on this component.
  /// </summary>
  private void CloseSuggestionList()
  {
    this.selectedSuggestionIndex = 0;
    suggestedUsernames.Clear();
    this.StateHasChanged();
  }
}
