/*
 * Integer text field that keeps the parsed int and the text being typed as separate fields. Typed
 * text is normalised by PreFormat, then parsed, and is committed only if it parses. On blur and
 * when Value is set from outside, the text is rebuilt from the number with Format, which defaults
 * to "#,0". Subclasses can override PreFormat and PostFormat.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Phoenix.Base.Frontend.Extensions;
using Phoenix.Base.Frontend.Utility;

namespace Phoenix.Base.Frontend.Components.Inputs;

public partial class IntegerInput : StringInput<int>
{
    private int value = 0;

    [Parameter]
    public string Format { get; set; } = "#,0";
    
    private string valueAsString = "";
    
    private NumberTypingAssist numberTypingAssist = new NumberTypingAssist();
    
    [Parameter]
    public override int Value
    {
        get => value;
        set
        {
            if (value == this.value)
                return;

            this.value = value;
            
            valueAsString = PostFormat("", this.value);
            StateHasChanged();
            
            RaiseChangeAsync(value, false).AndForget();
        }
    }

    private async Task SetValueAsStringAsync(string newValueAsString)
    {
        // Text that fails to parse is dropped: value and valueAsString keep their old contents and
        // no change is raised.
        newValueAsString = PreFormat(valueAsString, newValueAsString);
        
        if (!TryParse(newValueAsString, out int newValue))
            return;
        
        this.value = newValue;
        valueAsString = newValueAsString;
        
        await RaiseChangeAsync(newValue, true);    
    }
    
    private async Task HandleFocusAsync()
    {
        await RaiseFocusAsync();
    }
    
    private async Task HandleBlurAsync()
    {
        valueAsString = PostFormat(valueAsString, value);

        await RaiseBlurAsync();
    }
    
    private async Task HandleKeyPressAsync(KeyboardEventArgs args)
    {
        await RaiseKeyPressAsync(args.Key);
    }

    protected virtual string PreFormat(string oldValueAsString, string newValueAsString)
    {
        newValueAsString = numberTypingAssist.AutoCorrectDecimalAndGroupingSeparators(newValueAsString);
        newValueAsString = numberTypingAssist.RegroupIfNeeded(oldValueAsString, newValueAsString);
        return newValueAsString;
    }

    protected virtual string PostFormat(string newValueAsString, decimal newValue)
    {
        // Setting Value to 0 passes "" and yields "", so the field shows empty, but blurring after
        // typing "0" keeps the text and yields "0".
        if (newValueAsString == "" && newValue == 0.0M)
            return "";
        
        return newValue.ToString(Format);
    }
    
    private bool TryParse(string newValueAsString, out int newValue)
    {
        // Spaces and the current culture's group separator are removed first, so "1,234" parses as
        // 1234 in a culture that groups with commas.
        newValueAsString = newValueAsString
            .Replace(" ", "")
            .Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, "");
        
        // An empty field or a lone minus sign counts as 0, so the text is accepted while a
        // negative number is still being typed.
        if (newValueAsString == "" || newValueAsString == "-")
        {
            newValue = 0;
            return true;
        }
        else
        {
            return int.TryParse(newValueAsString, out newValue);
        }
    }
}
