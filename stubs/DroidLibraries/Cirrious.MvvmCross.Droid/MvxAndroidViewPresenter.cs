// Stand-in for MvvmCross 3's Android view presenter (Cirrious.MvvmCross.Droid.Views): ShowViewModel opens the
// app's activity made for the view model (the one whose ViewModel property has that type), handing it
// the request's parameters for the view model's Init; Close finishes the activity showing the view model.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using StandIn.Host;

namespace Cirrious.MvvmCross.Droid.Views
{
    public static class MvxAndroidViewPresenter
    {
        [ModuleInitializer]
        internal static void Listen()
        {
            MvxViewModel.ShowViewModelHook = Show;
            MvxViewModel.CloseHook = Close;
        }

        public static bool Close(MvxViewModel viewModel)
        {
            var view = Phone.Activities.LastOrDefault(a => (a as IMvxBindingContextOwner)?.BindingContext.DataContext == viewModel);
            if (view != null)
                UiThread.Run(view.Finish);
            return view != null;
        }

        public static bool Show(MvxViewModelRequest request)
        {
            var view = FindView(request.ViewModelType);
            if (view == null)
            {
                MvxBindingTrace.Trace("No view found for " + request.ViewModelType.Name);
                return false;
            }
            var from = (Context)Phone.Top ?? Phone.App;
            var intent = new Intent(from, view);
            intent.PutExtra(MvxViewModelLoader.LaunchDataKey, MvxViewModelLoader.Keep(request.ParameterValuesObject));
            UiThread.Run(() => from.StartActivity(intent));
            return true;
        }

        static Type FindView(Type viewModelType)
        {
            var app = AppResources.AppAssembly ?? viewModelType.Assembly;
            Type[] types;
            try { types = app.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && MvxViewModelLoader.ViewModelType(t) == viewModelType);
        }
    }
}
