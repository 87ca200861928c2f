/*
 * An MvvmCross target binding that defaults to two-way and passes an EmiTimePicker's Value to the
 * source each time the picker raises ValueChanged. The constructor subscribes and Dispose
 * unsubscribes, so the handler stays attached for the binding's lifetime.
 */
using System;
using System.Reflection;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace MelreNex.Droid.NZ.MVVMEmiExtensions.EmiTimePicker
{
    public class EmiTimePickerValueTargetBinding : MvxPropertyInfoTargetBinding<EmiTimePicker>
    {
        public EmiTimePickerValueTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
            var datePicker = View;
            // With no view there is nothing to subscribe to, so the binding is traced as an error
            // and never reports changes back.
            if (datePicker == null)
            {
                MvxBindingTrace.Trace("Error - datePicker is null in EmitimePickerValueTargetBinding");
                return;
            }

            datePicker.ValueChanged += TimePickerOnValueChanged;
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        private void TimePickerOnValueChanged(object sender, EventArgs args)
        {
            FireValueChanged(View.Value);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // Unsubscribing drops the picker's reference to this binding, so the view can no
            // longer call into it after disposal.
            if (isDisposing)
            {
                var datePicker = View;
                if (datePicker != null)
                    datePicker.ValueChanged -= TimePickerOnValueChanged;
            }
        }
    }
}
