/*
 * Fills a string list with timestamps from a thread-pool timer until Stop disposes the timer.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Mobile.Forms.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestTSCollectionViewModel : TalvabexViewModel
    {
        private Timer _timer;
        private ObservableCollection<string> MyListValue;

        public ObservableCollection<string> MyList
        {
            get => MyListValue;
            // Raising the change lets bindings pick up a replaced collection.
            set { MyListValue = value; RaisePropertyChanged(nameof(MyList)); }
        }

        public TestTSCollectionViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Test Thread-Safe Collection";
            MyList = new ObservableRangeCollection<string>();
            MakeThreadSafe(MyList);
            // The timer stays idle until Change, and its callbacks run on thread-pool threads;
            // MakeThreadSafe is applied to the list before the first one.
            _timer = new Timer(Addtext);
            // First tick after 1000 ms, then every 100 ms.
            _timer.Change(1000, 100);
        }

        public override void Stop()
        {
            base.Stop();
            _timer.Dispose();
        }

        public void Addtext(object state)
        {
            // 12-hour clock with trailing fraction zeros dropped: 14:05:07.120 gives 02:05:07.12.
            MyList.Add(DateTime.Now.ToString("hh:mm:ss.FFF"));
        }
    }
}
