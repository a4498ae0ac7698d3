// Keeps what a person typed into the page's inputs while the page was prerendered and the WebAssembly client was
// starting, and gives it back once the interactive page has replaced the prerendered one.
(function () {
    const memory = new Map();
    const keyOf = el => el.id || el.name || el.getAttribute("data-testid") || el.placeholder;
    document.addEventListener("input", e => {
        const el = e.target;
        if (el instanceof HTMLInputElement && el.type !== "password" && keyOf(el)) memory.set(keyOf(el), el.value);
    }, true);

    window.Interop = window.Interop || {};
    window.Interop.InputMemory = {
        Restore: () => {
            for (const [key, value] of memory) {
                const el = document.querySelector(`input[id="${key}"],input[name="${key}"],input[data-testid="${key}"],input[placeholder="${key}"]`);
                if (el && !el.value) {
                    el.value = value;
                    el.dispatchEvent(new Event("input", { bubbles: true }));
                }
            }
            memory.clear();
        },
    };
})();
