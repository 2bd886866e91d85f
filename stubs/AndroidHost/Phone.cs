// Stand-in for the Android phone (the device is not available here): runs the app's activity on the main looper
// as Android does (OnCreate, OnStart, OnResume), sends pages Appearing/Disappearing as the renderers do, prints
// the screen as text and plays the user's commands (tap, type, pick, toggle, tab, back, answer, nfc, nfc-save,
// ble, wait, files, screen). Program.cs reads them from a script or stdin; tests call Run() in-process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Android.App;
using Android.Nfc;
using Android.OS;
using Microcharts.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.DataGrid;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace AndroidHost
{
    public sealed class Phone
    {
        private static readonly Looper Looper = Looper.MainLooper;
        private readonly Func<Activity> createActivity;
        private readonly List<string> events = new List<string>();
        private readonly Dictionary<string, Tag> tags = new Dictionary<string, Tag>();
        private readonly List<Target> targets = new List<Target>();
        private readonly Dictionary<Cell, Action> rowTaps = new Dictionary<Cell, Action>();
        private List<Page> shownPages = new List<Page>();
        private Dictionary<Element, string> names = new Dictionary<Element, string>();
        private readonly Action<string> onToast;
        private readonly Action<Exception> onCrash;

        /// <summary>
        /// storage: the external storage folder (the app's files, preferences.json); culture e.g. "fr-FR".
        /// </summary>
        public Phone(Func<Activity> createActivity, string storage = "phone-storage", string culture = null)
        {
            this.createActivity = createActivity;
            StorageDirectory = Path.GetFullPath(storage);
            Directory.CreateDirectory(StorageDirectory);
            // On Android, Environment.ExternalStorageDirectory is read-only and given by the
            // system. This host sets it, so the phone's storage is the StorageDirectory folder on
            // the computer.
            Android.OS.Environment.ExternalStorageDirectory = new Java.IO.File(StorageDirectory);
            // Xamarin.Essentials keeps preferences in Android's shared preferences and has no
            // FilePath. Here they are a JSON file in the storage folder, so they outlast a Phone
            // and appear in the files command.
            Xamarin.Essentials.Preferences.FilePath = Path.Combine(StorageDirectory, "preferences.json");
            if (culture != null)
            {
                // On a phone the culture follows the system language; here it is set for new
                // threads and for the main looper. App checks only the two-letter name, so "fr-CA"
                // also gives fr-FR.
                var info = new CultureInfo(culture);
                CultureInfo.DefaultThreadCurrentCulture = info;
                CultureInfo.DefaultThreadCurrentUICulture = info;
                Looper.Invoke(() =>
                {
                    CultureInfo.CurrentCulture = info;
                    CultureInfo.CurrentUICulture = info;
                });
            }
            onToast = text => Event("toast: " + text);
            onCrash = e => Event("crash: " + e.GetType().Name + ": " + e.Message);
            UserDialogs.ToastShown += onToast;
            Looper.Crashed += onCrash;
        }

        public string StorageDirectory { get; }

        /// <summary>Relative file names of nfc/ble commands are looked up here (default: the current folder).</summary>
        public string BaseDirectory { get; set; } = Directory.GetCurrentDirectory();

        public Activity Activity { get; private set; }

        /// <summary>The error of the last command, or null.</summary>
        public string LastError { get; private set; }

        /// <summary>
        /// The console phone: [--lang fr-FR] [--storage dir] [script]. Commands come from the script (one per line,
        /// '#' starts a comment) or from stdin; the screen is printed after each.
        /// </summary>
        public static int RunConsole(string[] args, Func<Activity> createActivity)
        {
            string culture = null, storage = "phone-storage", script = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--lang": culture = args[++i]; break;
                    case "--storage": storage = args[++i]; break;
                    default: script = args[i]; break;
                }
            }
            var phone = new Phone(createActivity, storage, culture);
            if (script != null)
            {
                phone.BaseDirectory = Path.GetDirectoryName(Path.GetFullPath(script));
            }
            Console.Write(phone.Start());
            var input = script != null ? new StreamReader(script) : Console.In;
            var failed = false;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                Console.WriteLine();
                Console.WriteLine("> " + line);
                Console.Write(phone.Run(line));
                failed |= phone.LastError != null;
            }
            return failed ? 1 : 0;
        }

        /// <summary>Creates the activity and runs OnCreate, OnStart, OnResume; returns the first screen.</summary>
        public string Start()
        {
            Looper.Invoke(() =>
            {
                Activity = createActivity();
                // Android passes a saved-state Bundle when it recreates an activity. Here it is
                // always null, as on a first launch.
                Activity.PerformCreate(null);
                Activity.PerformStart();
                Activity.PerformResume();
            });
            Settle();
            return Screen();
        }

        /// <summary>
        /// Pauses, stops and destroys the activity as Android does when the app is closed (its pages disappear,
        /// its message subscriptions end), and stops listening to toasts and crashes (another Phone may start
        /// after it in the same process).
        /// </summary>
        public void Stop()
        {
            if (Activity != null)
            {
                Looper.Invoke(() =>
                {
                    // The app leaves the screen: its pages disappear, as the renderers tell them.
                    foreach (var page in shownPages.AsEnumerable().Reverse())
                    {
                        page.SendDisappearing();
                    }
                    shownPages.Clear();
                    Activity.PerformPause();
                    Activity.PerformStop();
                    Activity.PerformDestroy();
                    // The app is gone: its popups close and its pages stop hearing messages (the next app's
                    // StartScanner would restart the old scanner page's animation, and the main thread would never idle).
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        PopupNavigation.Instance.PopAllAsync(false);
                    }
                    // Android does not clear MessagingCenter when an activity is destroyed:
                    // subscriptions live as long as the process. This host clears every subscriber
                    // through the internal ClearSubscribers, so a later Phone in the same process
                    // starts with none.
                    typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                });
                Settle();
            }
            UserDialogs.ToastShown -= onToast;
            Looper.Crashed -= onCrash;
        }

        /// <summary>Plays one command and returns the screen after it (with an "error: ..." line if it failed).</summary>
        public string Run(string command)
        {
            LastError = null;
            string note = null;
            try
            {
                note = Execute(command.Trim());
            }
            catch (Exception e)
            {
                var inner = e;
                while ((inner is TargetInvocationException || inner is AggregateException) && inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                LastError = inner.Message;
            }
            Settle();
            var screen = Screen();
            var head = LastError != null ? "error: " + LastError + "\n" : note != null ? note + "\n" : "";
            return head + screen;
        }

        /// <summary>The screen as text: the top popup, modal or page, its elements, the open dialog and the events since the last screen.</summary>
        public string Screen()
        {
            string text;
            try
            {
                text = Looper.Invoke(Render);
            }
            catch (Exception e)
            {
                text = "(the screen cannot be shown: " + e.GetType().Name + ": " + e.Message + ")\n";
            }
            lock (events)
            {
                if (events.Count > 0)
                {
                    text += string.Join("\n", events) + "\n";
                    events.Clear();
                }
            }
            return text;
        }

        private void Event(string text)
        {
            lock (events)
            {
                events.Add(text);
            }
        }

        // A command is done when the main thread has been idle 60 ms.
        private void Settle()
        {
            Looper.WaitIdle(60);
            try
            {
                Looper.Invoke(UpdateAppearing);
            }
            catch (Exception e)
            {
                Event("crash: " + e.GetType().Name + ": " + e.Message);
            }
            Looper.WaitIdle(60);
        }

        // ---------- commands ----------

        private string Execute(string command)
        {
            var space = command.IndexOf(' ');
            var verb = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            // A name of several words is quoted: type "Logging interval" 300; a text may be quoted too ("" is empty).
            var cut = rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : rest.IndexOf(' ');
            string First() => (cut <= 0 ? rest : rest.Substring(0, cut)).Trim('"');
            string AfterFirst() => cut <= 0 ? "" : rest.Substring(cut).Trim();
            switch (verb)
            {
                case "":
                case "screen":
                    return null;
                case "tap":
                    Looper.Invoke(() => Tap(rest));
                    return null;
                case "type":
                    var text = AfterFirst();
                    Looper.Invoke(() => Type(First(), text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text));
                    return null;
                case "pick":
                    Looper.Invoke(() => Pick(First(), AfterFirst()));
                    return null;
                case "toggle":
                    Looper.Invoke(() => Toggle(rest.Trim('"')));
                    return null;
                case "tab":
                    Looper.Invoke(() => Tab(rest));
                    return null;
                case "back":
                    Looper.Invoke(Back);
                    return null;
                case "answer":
                    Answer(rest);
                    return null;
                case "nfc":
                    return Nfc(rest);
                case "nfc-save":
                    return NfcSave(rest);
                case "ble":
                    var file = Resolve(rest);
                    System.Threading.Tasks.Task.Run(() => Plugin.BluetoothLE.CrossBleAdapter.LoadDeviceFile(file)).Wait();
                    return null;
                case "wait":
                    Thread.Sleep(int.Parse(rest, CultureInfo.InvariantCulture));
                    return null;
                case "files":
                    return Files();
                default:
                    throw new ArgumentException("unknown command: " + verb);
            }
        }

        private string Resolve(string path)
        {
            if (path.Length == 0)
            {
                throw new ArgumentException("a file name is needed");
            }
            return Path.IsPathRooted(path) || File.Exists(path) ? Path.GetFullPath(path) : Path.GetFullPath(Path.Combine(BaseDirectory, path));
        }

        private void Tap(string query)
        {
            var target = Find(query, t => TapAction(t) != null) ?? throw new ArgumentException("nothing to tap: " + query);
            var action = TapAction(target) ?? throw new ArgumentException("not tappable: " + query);
            action();
        }

        private void Type(string name, string text)
        {
            var target = Find(name, t => t.Element is Entry, true) ?? throw new ArgumentException("no text field: " + name);
            var entry = (Entry)target.Element;
            entry.Text = text;
            entry.SendCompleted();
        }

        private void Pick(string name, string item)
        {
            var target = Find(name, t => t.Element is Picker || t.Element is DatePicker || t.Element is TimePicker, true)
                ?? throw new ArgumentException("no picker: " + name);
            switch (target.Element)
            {
                case Picker picker:
                    var items = picker.Items.ToList();
                    var index = items.IndexOf(item);
                    if (index < 0)
                    {
                        index = items.FindIndex(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase));
                    }
                    if (index < 0)
                    {
                        index = items.FindIndex(i => i != null && i.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0);
                    }
                    picker.SelectedIndex = index >= 0 ? index : throw new ArgumentException($"no item '{item}' in {name}");
                    break;
                case DatePicker date:
                    date.Date = DateTime.Parse(item, CultureInfo.InvariantCulture);
                    break;
                case TimePicker time:
                    time.Time = TimeSpan.Parse(item, CultureInfo.InvariantCulture);
                    break;
            }
        }

        private void Toggle(string name)
        {
            var target = Find(name, t => ToggleProperty(t.Element) != null, true) ?? throw new ArgumentException("nothing to toggle: " + name);
            var property = ToggleProperty(target.Element);
            if (target.Element is VisualElement v && !v.IsEnabled)
            {
                throw new ArgumentException(name + " is disabled");
            }
            property.SetValue(target.Element, !(bool)property.GetValue(target.Element));
        }

        private static PropertyInfo ToggleProperty(Element element)
        {
            if (element == null)
            {
                return null;
            }
            return new[] { "IsToggled", "IsChecked", "IsExpanded" }
                .Select(n => element.GetType().GetProperty(n))
                .FirstOrDefault(p => p != null && p.PropertyType == typeof(bool) && p.CanWrite);
        }

        private void Tab(string title)
        {
            Render();
            var tabbed = VisibleChain(TopPage()).OfType<TabbedPage>().LastOrDefault() ?? throw new ArgumentException("no tabs on screen");
            var pages = tabbed.Children.ToList();
            tabbed.CurrentPage = pages.FirstOrDefault(p => p.Title == title)
                ?? pages.FirstOrDefault(p => string.Equals(p.Title, title, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("no tab: " + title);
        }

        private void Back()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                if (!popups[popups.Count - 1].SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }
                return;
            }
            var app = Application.Current;
            var modal = app?.MainPage?.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    app.MainPage.Navigation.PopModalAsync();
                }
                return;
            }
            if (app?.MainPage != null && !app.MainPage.SendBackButtonPressed())
            {
                Activity?.OnBackPressed();
                Event("back: the app would close");
            }
        }

        private void Answer(string choice)
        {
            var dialog = UserDialogs.Open ?? throw new ArgumentException("no dialog is open");
            var exact = dialog.Choices.FirstOrDefault(c => c == choice)
                ?? dialog.Choices.FirstOrDefault(c => string.Equals(c, choice, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException($"'{choice}' is not one of: {string.Join(", ", dialog.Choices)}");
            Looper.Invoke(() => dialog.Answer(exact));
        }

        private string Nfc(string file)
        {
            var path = Resolve(file);
            if (!tags.TryGetValue(path, out var tag))
            {
                tag = Tag.FromData(File.ReadAllBytes(path));
                tags[path] = tag;
            }
            // The tag is held to the phone until the app is done with it (at most 10 s), then taken away.
            var task = NfcAdapter.Field.Present(tag);
            var done = task.Wait(TimeSpan.FromSeconds(10));
            NfcAdapter.Field.Remove(tag);
            if (!done)
            {
                return task.Wait(TimeSpan.FromSeconds(10)) ? "nfc: the tag was taken away while the app used it" : "nfc: the app still handles the tag";
            }
            return task.Result ? null : "nfc: no app is reading tags";
        }

        private string NfcSave(string file)
        {
            var tag = Tag.LastUsed ?? throw new ArgumentException("no tag has been in the field");
            var path = Path.IsPathRooted(file) ? file : Path.Combine(BaseDirectory, file);
            var data = tag.ReadData();
            File.WriteAllBytes(path, data);
            return $"nfc-save: {data.Length} bytes to {path}";
        }

        // A toolbar item without text is shown by its icon's file name.
        private static string ItemText(ToolbarItem item)
        {
            return string.IsNullOrEmpty(item.Text) ? (item.IconImageSource as FileImageSource)?.File : item.Text;
        }

        private string Files()
        {
            var lines = Directory.GetFiles(StorageDirectory, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(StorageDirectory, f) + " (" + new FileInfo(f).Length + " bytes)")
                .OrderBy(l => l, StringComparer.Ordinal);
            return "files in " + StorageDirectory + ":\n" + string.Join("\n", lines);
        }

        // ---------- finding and tapping ----------

        private sealed class Target
        {
            public Element Element;
            public string Text;
            public Action Tap;
        }

        // By name, then exact text, then text ignoring case, then containing the text; among equals the first
        // that fits. If nothing fits by name or text and near is set, the fitting element beside a match in its
        // row (a horizontal StackLayout, e.g. a check box before its label), else the first one after the match.
        private Target Find(string query, Func<Target, bool> fits, bool near = false)
        {
            Render();
            // "row > item": the first item that follows the row, e.g. tap Logging interval > {question};
            // if near is set, a field just after that item (type "Value 2 > Measured" 21).
            var arrow = query.IndexOf(" > ", StringComparison.Ordinal);
            if (arrow > 0)
            {
                var anchor = Find(query.Substring(0, arrow), t => true);
                var item = query.Substring(arrow + 3);
                var rest = anchor == null ? new List<Target>() : targets.Skip(targets.IndexOf(anchor) + 1).ToList();
                bool Has(Target t) => t.Text != null && t.Text.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0;
                return rest.FirstOrDefault(t => Has(t) && fits(t)) ?? (near ? rest.SkipWhile(t => !Has(t)).Skip(1).Take(4).FirstOrDefault(fits) : null);
            }
            var ranks = new Func<Target, bool>[]
            {
                t => names.TryGetValue(t.Element ?? new Label(), out var n) && n == query,
                t => t.Element?.StyleId == query || t.Element?.AutomationId == query,
                t => t.Text == query,
                t => string.Equals(t.Text, query, StringComparison.OrdinalIgnoreCase),
                t => t.Text != null && t.Text.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0
            };
            foreach (var rank in ranks)
            {
                var matches = targets.Where(rank).ToList();
                var fitting = matches.FirstOrDefault(fits);
                if (fitting != null)
                {
                    return fitting;
                }
                if (near && matches.Count > 0)
                {
                    var row = matches[0].Element?.Parent as StackLayout;
                    var after = (row?.Orientation == StackOrientation.Horizontal ? targets.FirstOrDefault(t => t.Element?.Parent == row && fits(t)) : null)
                        ?? targets.Skip(targets.IndexOf(matches[0]) + 1).Take(4).FirstOrDefault(fits);
                    if (after != null)
                    {
                        return after;
                    }
                }
                if (!near && matches.Count > 0)
                {
                    return matches[0];
                }
            }
            return null;
        }

        private Action TapAction(Target target)
        {
            if (target.Tap != null)
            {
                return target.Tap;
            }
            // A disabled element and what it holds take no tap; as on Android, the tap goes on to the elements around it.
            Element disabled = null;
            for (Element e = target.Element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsEnabled)
                {
                    disabled = e;
                }
            }
            for (Element e = disabled?.Parent ?? target.Element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is Button button)
                {
                    return () => button.SendClicked();
                }
                if (e == target.Element && ToggleProperty(e) != null && !(e is Layout))
                {
                    var p = ToggleProperty(e);
                    return () => p.SetValue(e, !(bool)p.GetValue(e));
                }
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    return () => SendTaps(view.GestureRecognizers, view);
                }
                if (e is Cell cell && rowTaps.TryGetValue(cell, out var rowTap))
                {
                    return rowTap;
                }
            }
            if (disabled != null)
            {
                return () => throw new ArgumentException((target.Text ?? "it") + " is disabled");
            }
            // A caption under a tile: the tile beside it takes the tap.
            var tile = (target.Element?.Parent as Layout<View>)?.Children.FirstOrDefault(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            if (tile != null)
            {
                return () => SendTaps(tile.GestureRecognizers, tile);
            }
            return null;
        }

        private static void SendTaps(IEnumerable<IGestureRecognizer> recognizers, View sender)
        {
            var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var tap in recognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired <= 1).ToList())
            {
                send.Invoke(tap, new object[] { sender });
            }
        }

        // ---------- pages shown, appearing ----------

        private Page TopPage()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                return popups[popups.Count - 1];
            }
            var main = Application.Current?.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        // The page and the pages it shows: NavigationPage and TabbedPage show their current child.
        private static List<Page> VisibleChain(Page page)
        {
            var chain = new List<Page>();
            while (page != null)
            {
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage nav: page = nav.CurrentPage; break;
                    case TabbedPage tabs: page = tabs.CurrentPage; break;
                    default: page = null; break;
                }
            }
            return chain;
        }

        // As the renderers do: pages that left the screen get Disappearing, pages that came on it Appearing.
        // Popups are overlays: Rg.Plugins.Popup sends their events, and the page under them stays shown.
        private void UpdateAppearing()
        {
            var main = Application.Current?.MainPage;
            var now = VisibleChain(main?.Navigation.ModalStack.LastOrDefault() ?? main);
            foreach (var gone in shownPages.AsEnumerable().Reverse().Where(p => !now.Contains(p)).ToList())
            {
                gone.SendDisappearing();
            }
            foreach (var come in now.Where(p => !shownPages.Contains(p)).ToList())
            {
                come.SendAppearing();
            }
            shownPages = now;
        }

        // ---------- printing ----------

        private string Render()
        {
            targets.Clear();
            rowTaps.Clear();
            var sb = new StringBuilder();
            var top = TopPage();
            if (top == null)
            {
                sb.AppendLine("(no page)");
            }
            else
            {
                names = NamesOf(top);
                if (top is Rg.Plugins.Popup.Pages.PopupPage)
                {
                    sb.AppendLine("popup: " + top.GetType().Name + (string.IsNullOrEmpty(top.Title) ? "" : " \"" + top.Title + "\""));
                }
                PrintPage(top, sb);
            }
            var dialog = UserDialogs.Open;
            if (dialog != null)
            {
                sb.AppendLine("dialog: " + string.Join(" - ", new[] { dialog.Title, dialog.Message }.Where(s => !string.IsNullOrEmpty(s))));
                sb.AppendLine("  choices: " + string.Join(" ", dialog.Choices.Select(c => "[" + c + "]")));
            }
            return sb.ToString();
        }

        // x:Name fields of the page classes (XamlC makes a field per name), and StyleId.
        private static Dictionary<Element, string> NamesOf(Page top)
        {
            var result = new Dictionary<Element, string>();
            foreach (var page in VisibleChain(top))
            {
                for (var type = page.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(page) is Element element && !result.ContainsKey(element))
                        {
                            result[element] = field.Name;
                        }
                    }
                }
            }
            return result;
        }

        private void PrintPage(Page page, StringBuilder sb)
        {
            // The title bar's view (NavigationPage.TitleView), e.g. the burger button {bars}.
            var titleView = page == null ? null : NavigationPage.GetTitleView(page);
            if (titleView != null)
            {
                var bar = new List<string>();
                PrintView(titleView, bar);
                sb.AppendLine("title bar: " + string.Join(" ", bar));
            }
            switch (page)
            {
                case NavigationPage nav:
                    PrintPage(nav.CurrentPage, sb);
                    return;
                case TabbedPage tabs:
                    sb.AppendLine("tabs: " + string.Join(" ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
                    PrintPage(tabs.CurrentPage, sb);
                    return;
            }
            if (page == null)
            {
                return;
            }
            var depth = page.Navigation.NavigationStack.Count;
            sb.AppendLine("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title + " (" + page.GetType().Name + ")")
                + (depth > 1 ? " <back" : "") + (page.IsBusy ? " (busy)" : "") + " ==");
            var toolbar = page.ToolbarItems.Concat(page.Parent is NavigationPage np ? np.ToolbarItems : Enumerable.Empty<ToolbarItem>()).ToList();
            foreach (var item in toolbar)
            {
                var controller = (IMenuItemController)item;
                targets.Add(new Target { Element = item, Text = ItemText(item), Tap = () => controller.Activate() });
            }
            if (toolbar.Count > 0)
            {
                sb.AppendLine("toolbar: " + string.Join(" ", toolbar.Select(t => "[" + ItemText(t) + "]")));
            }
            if (page is ContentPage content)
            {
                var lines = new List<string>();
                PrintView(content.Content, lines);
                foreach (var line in lines)
                {
                    sb.AppendLine(line);
                }
            }
        }

        // Icon-font glyphs (Unicode private use area, as FontAwesome uses) are shown as {name} or {code}.
        private static readonly Dictionary<char, string> GlyphNames = new Dictionary<char, string>
        {
            ['\uf005'] = "star", ['\uf00d'] = "times", ['\uf044'] = "edit", ['\uf060'] = "arrow-left",
            ['\uf061'] = "arrow-right", ['\uf067'] = "plus", ['\uf068'] = "minus", ['\uf0c9'] = "bars",
            ['\uf128'] = "question", ['\uf2ed'] = "trash", ['\uf2f1'] = "sync", ['\uf519'] = "tower"
        };

        private static string Glyphs(string text)
        {
            if (text == null || !text.Any(c => c >= '\ue000' && c <= '\uf8ff'))
            {
                return text;
            }
            return string.Concat(text.Select(c => c >= '\ue000' && c <= '\uf8ff'
                ? "{" + (GlyphNames.TryGetValue(c, out var n) ? n : ((int)c).ToString("x4")) + "}"
                : c.ToString()));
        }

        private string NameSuffix(Element e)
        {
            var name = names.TryGetValue(e, out var n) ? n : e.StyleId;
            return string.IsNullOrEmpty(name) || name == "label" ? "" : " #" + name;
        }

        private static string Disabled(VisualElement v) => v.IsEnabled ? "" : " (disabled)";

        private void Add(List<string> lines, Element e, string line, string text)
        {
            lines.Add(line + NameSuffix(e));
            targets.Add(new Target { Element = e, Text = text });
        }

        private void PrintView(Element element, List<string> lines)
        {
            if (element == null || element is VisualElement hidden && !hidden.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case Label label:
                    var text = Glyphs(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    if (!string.IsNullOrEmpty(text))
                    {
                        Add(lines, label, text, text);
                    }
                    return;
                case Button button:
                    Add(lines, button, "[" + Glyphs(button.Text) + "]" + Disabled(button), Glyphs(button.Text));
                    return;
                case Entry entry:
                    var shown = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    Add(lines, entry, "Entry: \"" + shown + "\"" + (string.IsNullOrEmpty(entry.Text) && !string.IsNullOrEmpty(entry.Placeholder) ? " (" + entry.Placeholder + ")" : "") + Disabled(entry),
                        string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text);
                    return;
                case Switch sw:
                    Add(lines, sw, "Switch: " + (sw.IsToggled ? "on" : "off") + Disabled(sw), null);
                    return;
                case CheckBox box:
                    Add(lines, box, "CheckBox: " + (box.IsChecked ? "[x]" : "[ ]") + Disabled(box), null);
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    Add(lines, picker, "Picker" + (string.IsNullOrEmpty(picker.Title) ? "" : " \"" + picker.Title + "\"") + ": " + (selected == "" ? "(none)" : selected)
                        + " <" + string.Join(" | ", picker.Items) + ">" + Disabled(picker), picker.Title);
                    return;
                case DatePicker date:
                    Add(lines, date, "Date: " + date.Date.ToString(string.IsNullOrEmpty(date.Format) ? "d" : date.Format, CultureInfo.CurrentCulture), null);
                    return;
                case TimePicker time:
                    Add(lines, time, "Time: " + DateTime.Today.Add(time.Time).ToString(string.IsNullOrEmpty(time.Format) ? "t" : time.Format, CultureInfo.CurrentCulture), null);
                    return;
                case ProgressBar progress:
                    Add(lines, progress, "Progress: " + Math.Round(progress.Progress * 100) + "%", null);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                    {
                        Add(lines, busy, "(busy)", null);
                    }
                    return;
                case Image image:
                    Add(lines, image, "[image]", null);
                    return;
                case BoxView _:
                    return;
                case ListView list:
                    PrintList(list, lines);
                    return;
                case ItemsView items:
                    PrintItems(items, lines);
                    return;
                case DataGrid grid:
                    PrintGrid(grid, lines);
                    return;
                case ChartView chart:
                    var entries = chart.Chart?.Entries ?? Enumerable.Empty<Microcharts.ChartEntry>();
                    Add(lines, chart, "Chart: " + string.Join(", ", entries.Select(en => en.Label + "=" + (en.ValueLabel ?? en.Value.ToString(CultureInfo.InvariantCulture)))), null);
                    return;
                case Grid grid:
                    foreach (var child in grid.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn))
                    {
                        PrintView(child, lines);
                    }
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                PrintView(child, lines);
            }
        }

        // One line per item: the texts of its cell (made by the list's template and bound to the item, as the renderer does).
        private void PrintList(ListView list, List<string> lines)
        {
            Add(lines, list, "List:" + (list.IsRefreshing ? " (refreshing)" : ""), null);
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < templated.Count; i++)
            {
                var (index, cell) = (i, templated[i]);
                AddCell(lines, cell, "  - " + CellText(cell), () => list.NotifyRowTapped(index, cell));
            }
            if (templated.Count == 0)
            {
                lines.Add("  (empty)");
            }
        }

        private void AddCell(List<string> lines, Cell cell, string line, Action tap)
        {
            lines.Add(line);
            // A row whose view has its own tap recognizer takes the tap there, as on Android.
            if (tap != null && cell is ViewCell tapped && tapped.View != null && tapped.View.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                tap = () => SendTaps(tapped.View.GestureRecognizers, tapped.View);
            }
            if (tap != null)
            {
                rowTaps[cell] = tap;
            }
            targets.Add(new Target { Element = cell, Text = line.Substring(4).Trim('[', ']'), Tap = tap });
            if (cell is ViewCell viewCell)
            {
                PrintView(viewCell.View, new List<string>());
            }
        }

        private string CellText(Cell cell)
        {
            switch (cell)
            {
                case ViewCell viewCell:
                    var inner = new List<string>();
                    var count = targets.Count;
                    PrintView(viewCell.View, inner);
                    targets.RemoveRange(count, targets.Count - count);
                    return string.Join(" | ", inner.Select(l => l.Trim()));
                default:
                    return cell.BindingContext?.ToString();
            }
        }

        private void PrintItems(ItemsView items, List<string> lines)
        {
            Add(lines, items, "Items:", null);
            var source = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            foreach (var item in source)
            {
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                if (template?.CreateContent() is View view)
                {
                    view.BindingContext = item;
                    view.Parent = items;
                    var inner = new List<string>();
                    PrintView(view, inner);
                    lines.Add("  - " + string.Join(" | ", inner.Select(l => l.Trim())));
                }
                else
                {
                    lines.Add("  - " + item);
                }
            }
            if (source.Count == 0)
            {
                lines.Add("  (empty)");
            }
        }

        private void PrintGrid(DataGrid grid, List<string> lines)
        {
            var columns = grid.Columns?.ToList() ?? new List<DataGridColumn>();
            Add(lines, grid, "Table: " + string.Join(" | ", columns.Select(c => c.Title)), null);
            var rows = grid.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            foreach (var row in rows)
            {
                var cells = columns.Select(c =>
                {
                    var property = string.IsNullOrEmpty(c.PropertyName) ? null : row.GetType().GetProperty(c.PropertyName);
                    var value = property?.GetValue(row);
                    return value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? "";
                });
                var line = "  - " + string.Join(" | ", cells);
                lines.Add(line);
                targets.Add(new Target { Element = grid, Text = line.Substring(4) });
            }
            if (rows.Count == 0)
            {
                lines.Add("  (empty)");
            }
        }
    }
}
