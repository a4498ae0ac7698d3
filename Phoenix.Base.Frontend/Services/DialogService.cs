/*
 * Keeps one render fragment per DialogContent key and raises OnContentChanged after every add,
 * update or removal, so a host can re-render Content.
 */
using Microsoft.AspNetCore.Components;
using Phoenix.Base.Frontend.Components.Dialogs;
using System.Collections.Generic;

namespace Phoenix.Base.Frontend.Services
{
    /// <summary>
    /// Service holding the render fragments of the currently shown dialogs
    /// </summary>
    public class DialogService
    {
        public event DialogServiceDelegate? OnContentChanged;

        public IEnumerable<RenderFragment> Content => fragments.Values;

        private Dictionary<DialogContent, RenderFragment> fragments = new Dictionary<DialogContent, RenderFragment>();

        public void Get<T>() where T : BaseDialog
        {
        }

        public void AddOrUpdate(DialogContent content, RenderFragment fragment)
        {
            // Assigning by key replaces an existing fragment for the same content instead of
            // adding a second one.
            fragments[content] = fragment;
            OnContentChanged?.Invoke();
        }

        public void Remove(DialogContent content)
        {
            fragments.Remove(content);
            // The event is raised even when the key was not present.
            OnContentChanged?.Invoke();
        }
    }
}
