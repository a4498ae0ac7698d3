// The site's JavaScript interop: each function does what its name and its C# caller (IJSRuntime "Interop.X.Y") say.
(function () {
    const byId = id => document.getElementById(id);

    // The window events the .NET DOMWindowService (001) listens to, through its [JSInvokable] handlers.
    let windowService = null;
    const listeners = {
        resize: () => windowService?.invokeMethodAsync("HandleResize", window.innerWidth, window.innerHeight),
        scroll: () => windowService?.invokeMethodAsync("HandleScroll", Math.round(window.scrollY)),
        keydown: e => windowService?.invokeMethodAsync("HandleKeyDown", e.key),
        keyup: e => windowService?.invokeMethodAsync("HandleKeyUp", e.key),
        message: e => windowService?.invokeMethodAsync("HandleMessage", e.origin, typeof e.data === "string" ? e.data : JSON.stringify(e.data)),
    };
    const mouseListeners = {
        mouseup: e => windowService?.invokeMethodAsync("HandleMouseUp", e.clientX, e.clientY),
        mousedown: e => windowService?.invokeMethodAsync("HandleMouseDown", e.clientX, e.clientY),
        mousemove: e => windowService?.invokeMethodAsync("HandleMouseMove", e.clientX, e.clientY),
    };

    // Open dropdowns: a click outside their element tells their component (HandleOutsideClick).
    const dropdowns = [];
    document.addEventListener("click", e => {
        for (const d of [...dropdowns])
            if (d.element && !d.element.contains(e.target))
                d.reference.invokeMethodAsync("HandleOutsideClick");
    });

    let mouse = { x: 0, y: 0 };
    document.addEventListener("mousemove", e => mouse = { x: e.clientX, y: e.clientY });

    const swipers = new Map();

    window.Interop = {
        Application: {
            // the state the host wrote into the page (App.cs: <script id="application-state">)
            GetState: () => JSON.parse(byId("application-state")?.textContent || "{}"),
            SetReady: () => document.body.classList.add("ready"),
        },
        DOMWindowService: {
            Initialize: reference => {
                windowService = reference;
                for (const [name, listener] of Object.entries(listeners)) window.addEventListener(name, listener);
                return { width: window.innerWidth, height: window.innerHeight };
            },
            SubscribeMouseEvents: () => { for (const [n, l] of Object.entries(mouseListeners)) window.addEventListener(n, l); },
            UnsubscribeMouseEvents: () => { for (const [n, l] of Object.entries(mouseListeners)) window.removeEventListener(n, l); },
            Terminate: () => {
                for (const [name, listener] of Object.entries({ ...listeners, ...mouseListeners })) window.removeEventListener(name, listener);
                windowService = null;
            },
        },
        Body: {
            AddClass: name => document.body.classList.add(name),
            RemoveClass: name => document.body.classList.remove(name),
            AddMainClass: name => document.querySelector("main")?.classList.add(name),
            RemoveMainClass: name => document.querySelector("main")?.classList.remove(name),
        },
        AddClass: (id, name) => byId(id)?.classList.add(name),
        RemoveClass: (id, name) => byId(id)?.classList.remove(name),
        Dropdown: {
            AddActiveDropdown: (reference, element) => {
                // the component asks from its click handler: let that click pass before listening
                setTimeout(() => dropdowns.push({ reference, element }));
            },
            RemoveActiveDropdown: (reference, element) => {
                const i = dropdowns.findIndex(d => d.element === element);
                if (i >= 0) dropdowns.splice(i, 1);
            },
        },
        Element: {
            ScrollTo: element => element?.scrollIntoView({ behavior: "smooth", block: "center" }),
        },
        ScrollToBids: () => byId("bids")?.scrollIntoView({ behavior: "smooth" }),
        ScrollToComments: () => byId("comments")?.scrollIntoView({ behavior: "smooth" }),
        ScrollToListing: () => byId("listings")?.scrollIntoView({ behavior: "smooth" }),
        IsMobile: () => window.matchMedia("(max-width: 767.98px)").matches || /Mobi|Android/i.test(navigator.userAgent),
        LocalStorage: {
            GetItem: key => JSON.parse(localStorage.getItem(key) || "null"),
            SetItem: (key, value) => { localStorage.setItem(key, JSON.stringify(value)); return value; },
        },
        Desc: {
            GetTextHeight: element => element?.scrollHeight ?? 0,
        },
        Drag: {
            PreventDefault: element => element?.addEventListener("dragstart", e => e.preventDefault()),
        },
        Input: {
            Focus: element => element?.focus(),
        },
        Cursor: {
            // arrow keys move through suggestion lists, not the caret
            PreventArrowMovement: element => {
                Interop.Cursor._element = element;
                element?.addEventListener("keydown", Interop.Cursor._handler);
            },
            Dispose: () => Interop.Cursor._element?.removeEventListener("keydown", Interop.Cursor._handler),
            _handler: e => { if (e.key === "ArrowUp" || e.key === "ArrowDown") e.preventDefault(); },
        },
        TogglePasswordVisibility: input => { if (input) input.type = input.type === "password" ? "text" : "password"; },
        Audio: {
            Play: src => new Audio(src).play().catch(() => { }),
        },
        Swiper: {
            Create: (element, conf) => {
                if (!window.Swiper || !element) return;
                swipers.set(element, new window.Swiper(element, {
                    slidesPerView: conf.slidesPerView || 1,
                    direction: conf.direction || "horizontal",
                    loop: !!conf.loop,
                }));
            },
            SlideNext: element => swipers.get(element)?.slideNext(),
            SlidePrev: element => swipers.get(element)?.slidePrev(),
            UpdateSlides: element => swipers.get(element)?.update(),
        },
        // analytics scripts are not loaded here: the events go to them only where they are
        MetaPixel: {
            SendEvent: (name, data) => window.fbq?.("track", name, data),
            SendCustomEvent: (name, data) => window.fbq?.("trackCustom", name, data),
        },
        GoogleAnalytics: {
            SendEvent: (name, data) => window.gtag?.("event", name, data),
        },
    };

    window.scrollToView = id => byId(id)?.scrollIntoView({ behavior: "smooth" });
    window.getMouseCoordinates = () => mouse;
})();
