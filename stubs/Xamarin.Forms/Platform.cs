// Stand-in for a Xamarin.Forms platform (there is no phone here): one UI thread with its SynchronizationContext,
// and a console that prints the current page with numbered elements and takes typed or piped input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        internal static UiSynchronizationContext Context { get; private set; }

        public static void Init()
        {
            Context = new UiSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(Context);
            // "Console" matches none of Xamarin.Forms' Device platform constants, such as
            // Device.Android or Device.iOS, so code comparing against them takes none of those
            // branches.
            Device.RuntimePlatform = "Console";
            Device.Idiom = TargetIdiom.Desktop;
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public sealed class UiSynchronizationContext : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        int _operations;

        /// <summary>
        /// Work is queued for RunUntilIdle to run on the thread that drains the queue, where the
        /// base SynchronizationContext.Post sends it to the thread pool.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        /// <summary>
        /// Copies share this instance and its queue, where the base CreateCopy returns a new
        /// SynchronizationContext that posts to the thread pool.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        // runs what is queued until no async void work is left outstanding
        internal void RunUntilIdle()
        {
            while (true)
            {
                while (_queue.TryTake(out var work)) work();
                if (Volatile.Read(ref _operations) == 0) return;
                _queue.Take()();
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Console
{
    public abstract class FormsApplicationActivity
    {
        readonly List<Action<string>> _actions = new List<Action<string>>();
        Application _application;

        protected abstract void OnCreate();

        protected void LoadApplication(Application application) => _application = application;

        public void Run()
        {
            var previous = SynchronizationContext.Current;
            try
            {
                OnCreate();
                for (var line = ""; line != null && line.Trim() != "quit"; line = System.Console.ReadLine())
                {
                    Handle(line.Trim());
                    Forms.Context.RunUntilIdle();
                    Show();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        void Handle(string line)
        {
            var match = Regex.Match(line, @"^(\d+)(?:\.(\d+))?(?: (.*))?$");
            if (line == "") return;
            if (line == "back")
            {
                if (_application.MainPage is NavigationPage navigation && navigation.Pages.Count > 1) navigation.PopAsync();
            }
            else if (match.Success && int.Parse(match.Groups[1].Value) is var number && number >= 1 && number <= _actions.Count)
                _actions[number - 1](match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value);
            else System.Console.Out.WriteLine("?");
        }

        void Show()
        {
            _actions.Clear();
            var page = _application.MainPage is NavigationPage navigation ? navigation.CurrentPage : _application.MainPage;
            var output = System.Console.Out;
            output.WriteLine($"=== {page.Title} ===");
            foreach (var item in page.ToolbarItems) output.WriteLine(Numbered(item.Text, _ => Execute(item.Command, item.CommandParameter)));
            foreach (var line in Render((page as ContentPage)?.Content)) output.WriteLine(line);
            output.WriteLine("---");
        }

        IEnumerable<string> Render(View view)
        {
            if (view == null || !view.IsVisible) return new string[0];
            switch (view)
            {
                case StackLayout stack:
                    var lines = stack.Children.SelectMany(Render).ToList();
                    return stack.Orientation == StackOrientation.Horizontal && lines.Count > 0 ? new[] { string.Join("  ", lines) } : lines;
                case ScrollView scroll:
                    return Render(scroll.Content);
                case Label label:
                    return string.IsNullOrEmpty(label.Text) ? new string[0] : new[] { Tappable(label, label.Text) };
                case Image image:
                    return new[] { Tappable(image, $"<{image.Source}>") };
                case Entry entry:
                    return new[] { Numbered($"{entry.Placeholder}: {entry.Text}", text => { entry.Text = text; entry.SendCompleted(); }, entry.IsEnabled) };
                case Button button:
                    return new[] { Numbered($"({button.Text})", _ => Execute(button.Command, button.CommandParameter), button.IsEnabled) };
                case Switch toggle:
                    return new[] { Numbered(toggle.IsToggled ? "on" : "off", _ => toggle.IsToggled = !toggle.IsToggled, toggle.IsEnabled) };
                case CheckBox box:
                    return new[] { Numbered(box.IsChecked ? "on" : "off", _ => box.IsChecked = !box.IsChecked, box.IsEnabled) };
                case ListView list:
                    var items = list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    if (items.Count == 0) return new string[0];
                    _actions.Add(row => { if (int.TryParse(row, out var k) && k >= 1 && k <= items.Count) list.SendTapped(items[k - 1]); });
                    return items.Select((item, k) =>
                    {
                        var cell = (TextCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        return $"[{_actions.Count}.{k + 1}] {cell.Text}" + (string.IsNullOrEmpty(cell.Detail) ? "" : " | " + cell.Detail);
                    }).ToList();
            }
            return new string[0];
        }

        string Tappable(View view, string text)
        {
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return tap == null ? text : Numbered(text, _ => Execute(tap.Command, tap.CommandParameter));
        }

        string Numbered(string text, Action<string> action, bool enabled = true)
        {
            if (!enabled) return text;
            _actions.Add(action);
            return $"[{_actions.Count}] {text}";
        }

        static void Execute(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter)) command.Execute(parameter);
        }
    }
}
