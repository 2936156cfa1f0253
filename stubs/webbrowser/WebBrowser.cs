// Stand-in for the web page renderer behind System.Windows.Forms.WebBrowser under Mono: assembly
// mono-webkit, loaded by Mono when MONO_BROWSER_ENGINE=webkit and found through MONO_PATH.
// No HTML layout, no scripts, no network. A navigation raises LoadStarted, LoadCommited and
// LoadFinished for the URL and empties the document; what the document is given through Write is
// shown as plain text (markup and styles removed) in a read-only label over the control, and is
// written to standard output. Members that the launcher never reaches do nothing or return null.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67 // events that the stand-in never raises

namespace Mono.WebKit
{
    /// <summary>
    /// Navigation and Document each keep a reference back to the one WebBrowser that creates them.
    /// Both Navigation.Go overloads pass only the URL on, ignoring the flags, to WebBrowser.Go.
    /// That method raises the three load events in order around Document.Open, which sets the URL
    /// and clears the accumulated html. Each Document.Write appends to that html and sends all of
    /// it through Show again. Show drops style blocks, turns block tags into line breaks, removes
    /// the remaining tags, decodes entities and joins whitespace around breaks. For example,
    /// "&lt;p&gt;Fresh &lt;b&gt;news&lt;/b&gt;&lt;/p&gt;" becomes "\nFresh news\n" and then "Fresh
    /// news". Before Load has made the label, text goes only to standard output.
    /// </summary>
    public class WebBrowser : IWebBrowser
    {
        Label view;
        readonly Document document;
        readonly Navigation navigation;

        public WebBrowser()
        {
            document = new Document(this);
            navigation = new Navigation(this);
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            view = new Label();
            view.Dock = DockStyle.Fill;
            view.BackColor = System.Drawing.SystemColors.Window;
            Control.FromHandle(handle).Controls.Add(view);
            return true;
        }

        internal void Go(string url)
        {
            if (LoadStarted != null)
                LoadStarted(this, new LoadStartedEventArgs(url, ""));
            document.Open(url);
            if (LoadCommited != null)
                LoadCommited(this, new LoadCommitedEventArgs(url));
            if (LoadFinished != null)
                LoadFinished(this, new LoadFinishedEventArgs(url));
        }

        internal void Show(string html)
        {
            string text = Regex.Replace(html, @"<style.*?</style>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(br|/?p|/?li|/?ul|/?ol|/?div|/?h\d|/?tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", ""));
            text = Regex.Replace(text, @"[ \t\r]*\n\s*", "\n").Trim();
            if (view != null)
                view.Text = text;
            Console.WriteLine(text);
        }

        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return navigation; } }
        public bool Initialized { get { return true; } }
        public bool Offline { get { return true; } set { } }
        public IWindow Window { get { return null; } }

        public void Activate() { }
        public void Deactivate() { }
        public void ExecuteScript(string script) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }

        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp;
        public event NodeEventHandler MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event Mono.WebBrowser.ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }

    class Navigation : INavigation
    {
        readonly WebBrowser browser;

        public Navigation(WebBrowser browser)
        {
            this.browser = browser;
        }

        public void Go(string url) { browser.Go(url); }
        public void Go(string url, LoadFlags flags) { browser.Go(url); }

        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }
        public void Stop() { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }
    }

    class Document : IDocument
    {
        readonly WebBrowser browser;
        string url = "about:blank";
        string html = "";

        public Document(WebBrowser browser)
        {
            this.browser = browser;
        }

        internal void Open(string url)
        {
            this.url = url;
            html = "";
            browser.Show(html);
        }

        public void Write(string text)
        {
            html += text;
            browser.Show(html);
        }

        public string Url { get { return url; } }

        public IAttribute CreateAttribute(string name) { return null; }
        public IElement CreateElement(string tagName) { return null; }
        public IElement GetElement(int x, int y) { return null; }
        public IElement GetElementById(string id) { return null; }
        public IElementCollection GetElementsByTagName(string id) { return null; }
        public string InvokeScript(string script) { return null; }
        public IElement Active { get { return null; } }
        public string ActiveLinkColor { get { return null; } set { } }
        public IElementCollection Anchors { get { return null; } }
        public IElementCollection Applets { get { return null; } }
        public string BackColor { get { return null; } set { } }
        public string Background { get { return null; } set { } }
        public IElement Body { get { return null; } }
        public string Charset { get { return null; } set { } }
        public string Cookie { get { return null; } set { } }
        public IDocumentType DocType { get { return null; } }
        public IElement DocumentElement { get { return null; } }
        public string Domain { get { return null; } }
        public string ForeColor { get { return null; } set { } }
        public IElementCollection Forms { get { return null; } }
        public IElementCollection Images { get { return null; } }
        public IDOMImplementation Implementation { get { return null; } }
        public string LinkColor { get { return null; } set { } }
        public IElementCollection Links { get { return null; } }
        public IStylesheetList Stylesheets { get { return null; } }
        public string Title { get { return null; } set { } }
        public string VisitedLinkColor { get { return null; } set { } }
        public IWindow Window { get { return null; } }
        public event EventHandler LoadStopped;

        public INode AppendChild(INode child) { return null; }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { }
        public INode InsertBefore(INode newChild, INode refChild) { return null; }
        public INode RemoveChild(INode child) { return null; }
        public INode ReplaceChild(INode newChild, INode oldChild) { return null; }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public IAttributeCollection Attributes { get { return null; } }
        public INodeList ChildNodes { get { return null; } }
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public string LocalName { get { return null; } }
        public INode Next { get { return null; } }
        public IDocument Owner { get { return null; } }
        public INode Parent { get { return null; } }
        public INode Previous { get { return null; } }
        public NodeType Type { get { return NodeType.Document; } }
        public string Value { get { return null; } set { } }
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp;
        public event NodeEventHandler MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnBlur, OnFocus;
    }
}
