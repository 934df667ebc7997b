using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Electre_Terra
{
    /// <summary>
    /// Slider whose Value binding pushes to its source only once, when the thumb is released,
    /// rather than on every step of a drag.
    /// </summary>
    public class CustomSlider : Slider
    {
        /// <summary>
        /// Holds the binding taken off ValueProperty during a drag; null whenever no drag is in
        /// progress.
        /// </summary>
        private Binding SupressedBinding { get; set; }

        /// <summary>
        /// Stops the binding updating the Value while the user is dragging the slider,
        ///   and updates the source when the user releases the thumb.
        /// </summary>
        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);

            var be = BindingOperations.GetBindingExpression(
                this, ValueProperty);

            // Suppress the two-way binding
            if (be != null)
            {
                this.SupressedBinding = be.ParentBinding;

                // The value is read before ClearBinding, because clearing resets ValueProperty and
                // would make the thumb jump.
                var value = this.Value;
                BindingOperations.ClearBinding(this, ValueProperty);
                this.SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Restore the two-way binding and update the value.
        /// </summary>
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            // A null here means no binding existed when the drag started, so the slider stays
            // unbound.
            if (this.SupressedBinding != null)
            {
                var value = this.Value;

                // Restore the two-way binding
                BindingOperations.SetBinding(this, ValueProperty, this.SupressedBinding);

                // Update the Source value to user's liking
                this.SetCurrentValue(ValueProperty, value);

                // Release reference 
                this.SupressedBinding = null;
            }
            // Base is called after the binding is restored, so handlers of DragCompleted see the
            // bound value.
            base.OnThumbDragCompleted(e);
        }
    }
}
