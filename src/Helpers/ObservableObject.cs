using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace App2.Helpers
{
    /// <inheritdoc />
    /// <summary>
    ///     Implementation of <see cref="T:System.ComponentModel.INotifyPropertyChanged" /> to simplify models.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        ///     Implementation of <see cref="T:System.ComponentModel.INotifyPropertyChanged" /> for simplifying models.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            System.Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler changed = PropertyChanged;
            changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
