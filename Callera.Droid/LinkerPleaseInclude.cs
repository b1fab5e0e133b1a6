/*
 * Names Android widget members and MvvmCross binding types in ordinary code so the linker keeps
 * them. Each Include overload subscribes to an event and reads or writes the properties that data
 * binding reaches only by reflection. That gives the linker a static reference to each of those
 * members. What the handlers compute is thrown away; they matter only as references.
 */
using System;
using System.Windows.Input;

using Android.Content;
using Android.Views;
using Android.Widget;

using Cirrious.CrossCore.IoC;

using Callera.Core;
using Callera.Core.ViewModels;
using Android.Webkit;

namespace Callera.Droid
{
    /// <summary>
    /// References members so that the linker does not remove them.
    /// </summary>
    /// <remarks>Intended for use with View's that are not directly referenced from the codebase. For example, View's instantiated from AXML.</remarks>
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            button.Click += (s, e) =>
            {
                // Appending an empty string still reads and writes Text, which references both
                // accessors.
                button.Text = button.Text + "";
            };
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) =>
            {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(View view)
        {
            view.Click += (s, e) =>
            {
                view.ContentDescription = view.ContentDescription + "";
            };
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) =>
            {
                text.Text = text.Text + "";
            };

            // Hint is touched outside the handler, so the method body itself references its getter
            // and setter.
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) =>
            {
                cb.Checked = !cb.Checked;
            };
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) =>
            {
                sb.Progress = sb.Progress + 1;
            };
        }

        public void Include(System.Collections.Specialized.INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // The format call reads all five change properties of the event args, keeping each
                // getter.
                var test = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems, e.OldStartingIndex);
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                // Both CanExecute and Execute are referenced, which covers the two calls a command
                // binding makes.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Calling the constructor keeps it, so the IoC container can still create an
            // MvxPropertyInjector.
            injector = new MvxPropertyInjector();
        }

        public void Include(System.ComponentModel.INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                // Reading PropertyName keeps the getter that binding uses to tell which property
                // changed.
                var test = e.PropertyName;
            };
        }
    }

}
