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
            ScrollTo: element => element?.scrollIntoView?.({ behavior: "smooth", block: "center" }), // a target not rendered: nothing to scroll to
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

// Auction details and bidding: the listing's photo gallery (lightGallery 2, dynamic mode), sharing, Stripe card fields,
// card tokens and the 3-D Secure confirmation of a bid's card hold.
(function () {
    let gallery = null, galleryRef = null, slides = [];
    const plugins = () => [window.lgZoom, window.lgThumbnail, window.lgVideo, window.lgFullscreen].filter(Boolean);
    // the gallery's caption copies the page's tag buttons (subHtml "#imageTagButtons"): a click there picks that tag
    document.addEventListener("click", e => {
        const button = e.target.closest?.(".lg-sub-html .tag-button");
        if (button && galleryRef) galleryRef.invokeMethodAsync("SelectImageCategoryAsync", button.textContent.trim());
    });

    const stripes = new Map(), cardElements = [];
    const stripeFor = key => stripes.get(key) || stripes.set(key, window.Stripe(key)).get(key);

    Object.assign(window.Interop, {
        LightGallery: {
            Initialize: (reference, element, items) => {
                if (!window.lightGallery || !element) return;
                gallery?.destroy();
                galleryRef = reference;
                slides = items;
                gallery = window.lightGallery(element, { dynamic: true, dynamicEl: slides, plugins: plugins(), download: false });
            },
            UpdateSlides: items => { slides = items; gallery?.refresh(slides); },
            UpdateTags: tag => document.querySelectorAll(".lg-sub-html .tag-button").forEach(b =>
                b.classList.toggle("active", b.textContent.trim().toLowerCase() === `${tag}`.toLowerCase())),
            GoToSlide: index => { if (gallery?.lgOpened) gallery.slide(index); },
            OpenGalleryAtIndex: index => gallery?.openGallery(index || 0),
            Dispose: () => { gallery?.destroy(); gallery = null; galleryRef = null; },
        },
        Sharing: {
            // the device's share sheet where there is one; false lets the site show its own share dialog
            Share: data => navigator.share ? navigator.share(data).then(() => true, () => false) : false,
        },
        Stripe: {
            Mount: (reference, element, type, publicKey) => {
                if (!window.Stripe || !element) return;
                const card = stripeFor(publicKey).elements().create(type);
                card.mount(element);
                card.on("change", e => reference.invokeMethodAsync("HandleStripeChange", e));
                element.addEventListener("keydown", e => { if (e.key === "Enter") reference.invokeMethodAsync("HandleSubmit"); });
                cardElements.push({ type, card, publicKey, element });
            },
            CreateToken: async name => {
                const number = cardElements.filter(c => c.type === "cardNumber" && document.body.contains(c.element)).pop();
                if (!number) return { token: "" };
                const result = await stripeFor(number.publicKey).createToken(number.card, { name });
                return { token: result.token?.id || "" };
            },
            ThreeDomainsAuthentication: async (publicKey, clientSecret) => {
                const result = await stripeFor(publicKey).confirmCardPayment(clientSecret);
                if (result.error)
                    return { success: false, errorMessage: result.error.message, paymentIntentStatus: result.error.payment_intent?.status };
                const status = result.paymentIntent.status;
                return { success: status === "requires_capture" || status === "succeeded", paymentIntentStatus: status };
            },
        },
    });
})();

// Comments: the rich-text editor (RichTextArea). The element is contenteditable; its value is RichText spans: plain text
// (type 0; a line break is a span "\n") and @mentions (type 1, AssociatedData = the person's id), shown as uneditable chips.
// Typing sends the spans back (HandleInput), then the caret (HandleSelectionChange; indexes count the spans' characters).
// Enter asks the component (HandleEnterPressed) unless data-has-enter-handling says another handler takes it;
// Shift+Enter breaks the line.
(function () {
    const editors = new Map();
    const isMention = node => node.nodeType === 1 && node.classList.contains("mention");

    // the spans a node holds, neighbouring text merged; a last <br> only keeps an ending line visible and is left out
    function spansOf(root, withLastBreak) {
        const spans = [];
        const add = (type, text, data) => {
            const last = spans[spans.length - 1];
            if (type === 0 && text !== "\n" && last?.type === 0 && last.text !== "\n") last.text += text;
            else if (text) spans.push({ type, text, associatedData: data });
        };
        const walk = parent => parent.childNodes.forEach(node => {
            if (node.nodeType === 3) add(0, node.textContent, "");
            else if (isMention(node)) add(1, node.textContent, node.dataset.id || "");
            else if (node.nodeName === "BR") { if (withLastBreak || node !== root.lastChild) add(0, "\n", ""); }
            else walk(node);
        });
        walk(root);
        return spans;
    }
    const length = spans => spans.reduce((n, s) => n + s.text.length, 0);

    function render(element, value) {
        element.replaceChildren(...(value?.spans || []).filter(s => s.text).map(span => {
            if (span.text === "\n") return document.createElement("br");
            if (span.type !== 1) return document.createTextNode(span.text);
            const chip = document.createElement("span");
            chip.className = "mention";
            chip.contentEditable = "false";
            chip.dataset.id = span.associatedData || "";
            chip.textContent = span.text;
            return chip;
        }));
        if (element.lastChild?.nodeName === "BR") element.append(document.createElement("br"));
    }

    // the text index of a DOM position: the length of what stands before it
    function indexOf(element, container, offset) {
        const range = document.createRange();
        range.setStart(element, 0);
        range.setEnd(container, offset);
        return length(spansOf(range.cloneContents(), true));
    }

    // the DOM position of a text index: in a text node, or beside a mention or line break
    function positionOf(element, index) {
        const nodes = element.childNodes;
        for (let i = 0; i < nodes.length; i++) {
            const node = nodes[i], size = node.nodeName === "BR" ? 1 : node.textContent.length;
            if (node.nodeType === 3 && index <= size) return { node, offset: index };
            if (index === 0) return { node: element, offset: i };
            if (index < size) return { node: element, offset: i + 1 };
            index -= size;
        }
        return { node: element, offset: nodes.length };
    }

    function reportSelection(element, force) {
        const editor = editors.get(element), selection = document.getSelection();
        if (!editor || editor.pending || !selection?.rangeCount || !element.contains(selection.anchorNode)) return;
        const range = selection.getRangeAt(0);
        const at = { startIndex: indexOf(element, range.startContainer, range.startOffset), endIndex: indexOf(element, range.endContainer, range.endOffset) };
        if (!force && editor.last?.startIndex === at.startIndex && editor.last?.endIndex === at.endIndex) return;
        editor.last = at;
        editor.reference.invokeMethodAsync("HandleSelectionChange", at);
    }

    document.addEventListener("selectionchange", () => {
        for (const element of [...editors.keys()])
            if (!element.isConnected) editors.delete(element);
            else reportSelection(element, false);
    });

    Object.assign(window.Interop, {
        RichTextArea: {
            Initialize: (reference, element, value) => {
                if (!element) return;
                editors.set(element, { reference, last: null, pending: 0 });
                render(element, value);
                element.addEventListener("input", () => {
                    const editor = editors.get(element);
                    editor.pending++;
                    // the caret goes to the component after the text that it points into
                    editor.reference.invokeMethodAsync("HandleInput", { spans: spansOf(element, false) })
                        .finally(() => { editor.pending--; reportSelection(element, true); });
                });
                element.addEventListener("keydown", e => {
                    if (e.key !== "Enter" || e.isComposing) return;
                    e.preventDefault();
                    if (e.shiftKey) document.execCommand("insertLineBreak");
                    else if (!element.hasAttribute("data-has-enter-handling") || element.dataset.hasEnterHandling === "false")
                        editors.get(element).reference.invokeMethodAsync("HandleEnterPressed");
                });
                element.addEventListener("paste", e => {
                    // plain text only: a copied page's markup has no place in a comment
                    e.preventDefault();
                    document.execCommand("insertText", false, e.clipboardData.getData("text/plain"));
                });
            },
            Focus: element => {
                if (!element) return;
                element.focus();
                const range = document.createRange();
                range.selectNodeContents(element);
                range.collapse(false);
                document.getSelection().removeAllRanges();
                document.getSelection().addRange(range);
            },
            SetSelection: (element, startIndex, endIndex) => {
                if (!element) return;
                element.focus();
                const start = positionOf(element, startIndex), end = positionOf(element, endIndex);
                const range = document.createRange();
                range.setStart(start.node, start.offset);
                range.setEnd(end.node, end.offset);
                document.getSelection().removeAllRanges();
                document.getSelection().addRange(range);
            },
            SetValue: (element, value) => {
                if (!element) return;
                render(element, value);
                const editor = editors.get(element);
                if (editor) editor.last = null;
            },
        },
    });
})();

// Account: the sign-in and sign-up forms, the phone code boxes, and reCAPTCHA (v3, with the v2 box as fallback).
(function () {
    let reCaptcha = null; // { siteKey, script, loaded }
    Object.assign(window.Interop, {
        MultipleInput: {
            // a code's character boxes: a box's text is selected as it gets the focus, so a typed character replaces it
            Initialize: elements => elements.forEach(e => e?.addEventListener("focus", () => e.select())),
            Focus: id => document.getElementById(id)?.focus(),
        },
        ReCaptcha: {
            // loads Google's script for the v3 site key (it also renders v2 boxes)
            InitializeAsync: siteKey => {
                if (reCaptcha) return reCaptcha.loaded;
                const script = document.createElement("script");
                script.src = "https://www.google.com/recaptcha/api.js?render=" + encodeURIComponent(siteKey);
                const loaded = new Promise((resolve, reject) => {
                    script.onload = () => window.grecaptcha.ready(resolve);
                    script.onerror = () => reject(new Error("reCAPTCHA could not be loaded"));
                });
                reCaptcha = { siteKey, script, loaded };
                document.head.append(script);
                return loaded;
            },
            // a v3 token for the page's action, or "" when none can be had (the backend then asks for the v2 box)
            ExecuteAsync: async () => {
                try {
                    await reCaptcha.loaded;
                    return await window.grecaptcha.execute(reCaptcha.siteKey, { action: "submit" });
                } catch {
                    return "";
                }
            },
            Terminate: () => {
                reCaptcha?.script.remove();
                document.querySelectorAll(".grecaptcha-badge").forEach(b => b.remove());
                delete window.grecaptcha;
                reCaptcha = null;
            },
            RenderV2: async (element, siteKey, reference) => {
                await reCaptcha?.loaded;
                window.grecaptcha.render(element, {
                    sitekey: siteKey,
                    callback: token => reference.invokeMethodAsync("HandleReCaptchaCallback", token),
                    "expired-callback": () => reference.invokeMethodAsync("HandleReCaptchaExpiredCallback"),
                    "error-callback": () => reference.invokeMethodAsync("HandleReCaptchaErrorCallback"),
                });
            },
        },
    });
})();

// Sell your vehicle: files picked or dropped on 001's FileArea, kept by a reference id until 001's FileUpload sends one
// to the upload URL the backend gave (progress, success and failure reported back); the sell page's video: the YouTube
// iframe API calls onYouTubeIframeAPIReady once loaded, and the page calls it after its first render (the API may have
// loaded before): the page's iframe gets its player, when the API is there.
window.onYouTubeIframeAPIReady = () => {
    const frame = document.getElementById("video-player");
    if (window.YT?.Player && frame && !frame.dataset.player) {
        frame.dataset.player = "attached";
        new YT.Player(frame);
    }
};
Object.assign(window.Interop, {
    Files: {
        _files: new Map(),
        _uploads: new Map(),
        _nextRefId: 0,
        _describe: fileList => [...fileList].map(file => {
            const refId = ++Interop.Files._nextRefId;
            Interop.Files._files.set(refId, file);
            return {
                refId, name: file.name, relativePath: file.webkitRelativePath || "", contentType: file.type,
                lastModified: new Date(file.lastModified).toISOString(), size: file.size,
            };
        }),
        SubscribeDropEvent: (reference, element) => {
            element?.addEventListener("dragover", e => e.preventDefault());
            element?.addEventListener("drop", e => {
                e.preventDefault();
                reference.invokeMethodAsync("HandleDrop", Interop.Files._describe(e.dataTransfer?.files ?? []));
            });
        },
        SubscribeChangeEvent: (reference, input, clearAfterReading) => input?.addEventListener("change", () => {
            const files = Interop.Files._describe(input.files);
            if (clearAfterReading) input.value = ""; // the same file can be picked again
            reference.invokeMethodAsync("HandleChange", files);
        }),
        ClickInput: input => input?.click(),
        UploadFile: (reference, uploadUrl, domFile, contentType, uploadRefId) => {
            const file = Interop.Files._files.get(domFile.refId);
            const xhr = new XMLHttpRequest();
            const finish = () => { Interop.Files._uploads.delete(uploadRefId); Interop.Files._files.delete(domFile.refId); };
            Interop.Files._uploads.set(uploadRefId, xhr);
            xhr.upload.onprogress = e => reference.invokeMethodAsync("HandleProgress", e.loaded, e.total);
            xhr.onload = () => {
                finish();
                reference.invokeMethodAsync(xhr.status >= 200 && xhr.status < 300 ? "HandleSuccess" : "HandleFailure", xhr.status);
            };
            xhr.onerror = () => { finish(); reference.invokeMethodAsync("HandleFailure", 0); };
            xhr.open("PUT", uploadUrl);
            xhr.setRequestHeader("Content-Type", contentType);
            xhr.send(file);
        },
        CancelUpload: uploadRefId => {
            Interop.Files._uploads.get(uploadRefId)?.abort();
            Interop.Files._uploads.delete(uploadRefId);
        },
    },
});
