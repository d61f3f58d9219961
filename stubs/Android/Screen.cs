// Stand-in of the device's screen for the Xamarin.Forms Android platform: shows the app's pages as
// they come on screen (appearing, renderers, alerts answered), prints them as one [Screen] line,
// and touches them as a finger would. The launcher and the tests act through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Activity = Android.App.Activity;
using Dialog = Android.App.Dialog;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace StandIn
{
    public static class Screen
    {
        static readonly object subscriber = new object();
        static readonly ConditionalWeakTable<Page, object> watched = new ConditionalWeakTable<Page, object>();
        static readonly ConditionalWeakTable<View, ViewRenderer> renderers = new ConditionalWeakTable<View, ViewRenderer>();
        static Activity activity;
        static Application app;
        static List<Page> shown = new List<Page>();
        static IList<MenuItem> held;

        static Screen()
        {
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.AlertArguments>(subscriber, Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine($"[Alert] {args.Title}: {args.Message}" + (args.Accept == null ? "" : $" [{args.Accept}]") + $" [{args.Cancel}]");
                // Every alert is printed and then answered at once with false, the cancel choice,
                // whereas on a device the task of DisplayAlert stays pending until the user taps a
                // button; so here an app that awaits an alert goes on without any touch, always
                // down its cancel path.
                args.SetResult(false);
            });
        }

        internal static void Load(Activity activity, Application application)
        {
            Screen.activity = activity;
            app = application;
            shown = new List<Page>();
            app.PropertyChanged += (s, e) =>
            {
                if (s == app && e.PropertyName == nameof(Application.MainPage))
                    Refresh();
            };
            Refresh();
        }

        /// <summary>The page on screen: the current page of the containers from the main page down.</summary>
        public static Page Page => MainThread.Run(() => shown.LastOrDefault());

        /// <summary>What the [Screen] line shows.</summary>
        public static string Text => MainThread.Run(Describe);

        public static void Print() => MainThread.Run(() => Console.WriteLine("[Screen] " + Describe()));

        static void Refresh()
        {
            var chain = new List<Page>();
            for (var page = app.MainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                chain.Add(page);
            if (chain.SequenceEqual(shown))
                return;

            foreach (var page in shown.Except(chain))
                page.SendDisappearing();
            shown = chain;
            held = null;

            foreach (var page in chain)
            {
                if (!watched.TryGetValue(page, out _))
                {
                    watched.Add(page, null);
                    page.PropertyChanged += (s, e) =>
                    {
                        if (e.PropertyName == "CurrentPage")
                            Refresh();
                    };
                }
                page.IsPlatformEnabled = true;
            }
            if (chain.Count > 0)
                Render(chain.Last());
            foreach (var page in chain)
                page.SendAppearing();

            if (shown == chain)
                Print();
        }

        static void Render(Element element)
        {
            if (element is View view && !renderers.TryGetValue(view, out _))
            {
                var type = Xamarin.Forms.Internals.Registrar.Registered.GetHandlerType(view.GetType());
                // Only views whose registered handler is a ViewRenderer get a renderer here, made
                // with no arguments, whereas the Xamarin.Forms Android platform also makes
                // renderers for pages and other elements.
                if (type != null && typeof(ViewRenderer).IsAssignableFrom(type))
                {
                    var renderer = (ViewRenderer)Activator.CreateInstance(type);
                    renderers.Add(view, renderer);
                    renderer.SetElement(view);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Render(child);
        }

        static IEnumerable<Element> Descendants(Element element) =>
            ((IElementController)element).LogicalChildren.SelectMany(c => Descendants(c).Prepend(c));

        static IEnumerable<T> OnScreen<T>() where T : Element =>
            shown.Count == 0 ? Enumerable.Empty<T>() : Descendants(shown.Last()).OfType<T>();

        static IEnumerable<ToolbarItem> Toolbar()
        {
            var nav = shown.FindLastIndex(p => p is NavigationPage);
            return shown.Skip(nav + 1).SelectMany(p => p.ToolbarItems);
        }

        static string ToolbarText(ToolbarItem item) =>
            string.IsNullOrEmpty(item.Text) ? (item.IconImageSource as FileImageSource)?.File : item.Text;

        static IEnumerable<(ListView List, int Index, Cell Cell)> Rows() =>
            OnScreen<ListView>().SelectMany(list =>
                Enumerable.Range(0, list.TemplatedItems.Count).Select(i => (list, i, list.TemplatedItems[i])));

        static string RowText(Cell cell) =>
            cell is TextCell text ? text.Text : Descendants(((ViewCell)cell).View).Prepend(((ViewCell)cell).View).OfType<Label>().FirstOrDefault()?.Text;

        static string Describe()
        {
            var nav = shown.FindLastIndex(p => p is NavigationPage);
            var parts = new List<string> { shown.ElementAtOrDefault(nav + 1)?.Title ?? "" };
            foreach (var tabs in shown.OfType<TabbedPage>())
                parts.Add("tabs: " + string.Join(", ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"[{c.Title}]" : c.Title)));
            void Add(string name, IEnumerable<string> items)
            {
                if (items.Any())
                    parts.Add(name + ": " + string.Join(", ", items));
            }
            Add("toolbar", Toolbar().Select(ToolbarText));
            Add("search", OnScreen<SearchBar>().Select(s => s.Text ?? ""));
            Add("text", OnScreen<Label>().Select(l => l.Text));
            Add("buttons", OnScreen<Button>().Select(b => b.Text));
            Add("rows", Rows().Select(r => RowText(r.Cell)));
            return string.Join(" | ", parts);
        }

        /// <summary>Touches what shows this text: a button of the dialog on screen, a row's context action
        /// shown by Hold, a tab, a toolbar item, a button or a list row.</summary>
        public static void Touch(string text) => MainThread.Run(() =>
        {
            var dialog = Dialog.Showing.LastOrDefault();
            if (dialog != null && dialog.Buttons.Any(b => b.Text == text))
            {
                dialog.Press(text);
                return;
            }

            var action = held?.FirstOrDefault(m => m.Text == text);
            held = null;
            if (action != null)
            {
                ((IMenuItemController)action).Activate();
                return;
            }

            foreach (var tabs in shown.OfType<TabbedPage>())
            {
                var tab = tabs.Children.FirstOrDefault(c => c.Title == text);
                if (tab != null)
                {
                    tabs.CurrentPage = tab;
                    return;
                }
            }

            var item = Toolbar().FirstOrDefault(t => ToolbarText(t) == text);
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
                return;
            }

            var button = OnScreen<Button>().FirstOrDefault(b => b.Text == text);
            if (button != null)
            {
                ((IButtonController)button).SendClicked();
                return;
            }

            var row = Rows().FirstOrDefault(r => RowText(r.Cell) == text);
            if (row.List != null)
            {
                row.List.NotifyRowTapped(row.Index, row.Cell);
                return;
            }

            Console.WriteLine("[Touch] not on screen: " + text);
        });

        /// <summary>Long-presses a list row: its context actions show, for Touch.</summary>
        public static void Hold(string text) => MainThread.Run(() =>
        {
            var row = Rows().FirstOrDefault(r => RowText(r.Cell) == text);
            held = row.Cell?.ContextActions;
            if (held == null)
                Console.WriteLine("[Touch] not on screen: " + text);
            else
                Console.WriteLine("[Menu] " + string.Join(", ", held.Select(m => m.Text)));
        });

        /// <summary>Types the text into the search bar on screen and presses the keyboard's search key.</summary>
        public static void Type(string text) => MainThread.Run(() =>
        {
            var search = OnScreen<SearchBar>().FirstOrDefault();
            if (search == null)
            {
                Console.WriteLine("[Touch] no search bar on screen");
                return;
            }
            search.Text = text;
            ((ISearchBarController)search).OnSearchButtonPressed();
        });

        /// <summary>The back button: the activity's OnBackPressed.</summary>
        public static void Back() => MainThread.Run(() => activity.OnBackPressed());
    }
}
