/*
 * Builds the dashboard view. It inflates the layout, resolves the association, database and time
 * managers, and shows the active association's organisation name. It also records that
 * organisation's id in the shared driver state. On resume it hides any progress dialog still
 * showing.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Droid.NZ.Activities;

namespace MelreNex.Droid.NZ.Fragments
{
	public class LandingPageFragment : TrackedFragment
	{
		IAssociationManager     assocMan;
		IDatabaseManager 		_databaseManager;
		ITimeManager 			_timeManager;
		private View rootView;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			this.rootView = inflater.Inflate(Resource.Layout.Dashboard, container, false);

			this.assocMan = Mvx.Resolve<IAssociationManager>();
			this._databaseManager = Mvx.Resolve<IDatabaseManager>();
			this._timeManager = Mvx.Resolve<ITimeManager>();

			var orgNameText = rootView.FindViewById<TextView>(Resource.Id.OrgNameText);
			var orgName = assocMan.GetActiveAssociation()?.OrganisationName;
			orgNameText.Text = string.IsNullOrEmpty(orgName) ? "" : orgName;

			var activeOrg = assocMan.GetActiveAssociation();
			// With no active association the stored id is an empty string rather than null, and
			// the name text is left blank.
			Main.Current.DriverState.OrgCommonId = activeOrg != null ? activeOrg.OrganisationId : "";

			return rootView;
		}

		public override void OnResume()
		{
			base.OnResume();

			Mvx.Resolve<IProgressDialogManager>().HideProgressDialog();
		}
	}
}
