// Stand-in for the Blend trigger library System.Windows.Interactivity: only what NorverioEventCommand
// and GlobalConfig.xaml use (TriggerAction<T>, Interaction.Triggers, EventTrigger by EventName).
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Holds the triggers of an element: Interaction.Triggers in XAML.
    /// </summary>
    public static class Interaction
    {
        // Named apart from "Triggers", so XAML adds to the collection GetTriggers hands out.
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection() { Owner = obj };
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    /// <summary>
    /// The triggers of one element; each trigger added is attached to that element.
    /// </summary>
    public sealed class TriggerCollection : FreezableCollection<EventTrigger>
    {
        internal DependencyObject Owner;

        public TriggerCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                foreach (EventTrigger trigger in e.NewItems?.OfType<EventTrigger>() ?? Enumerable.Empty<EventTrigger>())
                {
                    trigger.Attach(this.Owner);
                }
            };
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TriggerCollection();
        }
    }

    /// <summary>
    /// Runs its actions, with the event's args, each time the element raises the event named by EventName.
    /// </summary>
    [ContentProperty("Actions")]
    public class EventTrigger : Animatable
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(FreezableCollection<TriggerAction>), typeof(EventTrigger), new PropertyMetadata(null));
        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        private string eventName;
        private DependencyObject source;
        private bool subscribed;

        public EventTrigger()
        {
            this.SetValue(ActionsPropertyKey, new FreezableCollection<TriggerAction>());
        }

        public FreezableCollection<TriggerAction> Actions
        {
            get { return (FreezableCollection<TriggerAction>)this.GetValue(ActionsProperty); }
        }

        public string EventName
        {
            get { return this.eventName; }
            set
            {
                this.eventName = value;
                this.Subscribe();
            }
        }

        internal void Attach(DependencyObject obj)
        {
            this.source = obj;
            this.Subscribe();
        }

        private void Subscribe()
        {
            if (this.subscribed || this.source == null || string.IsNullOrEmpty(this.eventName))
            {
                return;
            }
            MethodInfo handler = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            EventInfo clrEvent = this.source.GetType().GetEvent(this.eventName);
            if (clrEvent == null)
            {
                throw new ArgumentException("No event named " + this.eventName + " on " + this.source.GetType().Name);
            }
            clrEvent.AddEventHandler(this.source, Delegate.CreateDelegate(clrEvent.EventHandlerType, this, handler));
            this.subscribed = true;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (TriggerAction action in this.Actions)
            {
                action.CallInvoke(e);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }
    }

    /// <summary>
    /// An action a trigger runs, given the trigger's parameter (an event's args).
    /// </summary>
    public abstract class TriggerAction : Animatable
    {
        internal void CallInvoke(object parameter)
        {
            this.Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }

    /// <summary>
    /// A TriggerAction meant for elements of type T.
    /// </summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
    }
}
