/*
 * Shows the probe list screen. Probe rows from objXml fill a single-choice list, and a right-hand
 * drawer offers add, edit, delete, save and reset-counter actions. The toolbar and the bottom row
 * leave the screen. ProbeSelected holds the chosen row index, with -1 meaning none, and it drives
 * both the radio marks and whether the bottom row looks enabled. Edits go to objXml and raise its
 * save flag. ExitDpNSave asks whether to save when objXml reports pending changes, and GoBack then
 * reads the PrbBack key from Global.xml to pick the next screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Timers;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Content.Res;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Support.V4.Content;

namespace DpBoxReader
{
    /// <summary>
    /// The screen is locked to portrait. The toolbar supplies Home and the drawer button, because
    /// the hardware back key is ignored below.
    /// </summary>
    [Activity(Label = "Probe List",ScreenOrientation =ScreenOrientation.Portrait,Theme = "@style/MyTheme")]
    public class ProbeList:AppCompatActivity
    {
        private ListView mListView;
        private Android.Support.V7.Widget.Toolbar mToolbar;
        private MyActionBarDrawerToggle mDrawerToggle;
        private DrawerLayout mDrawerLayout;
        private ListView mLeftDrawer;
        private ListView mRightDrawer;
        private TableRow TblAddaNewItem;
        private TableRow TblBottom;
       
        /// <summary>
        /// One inner list per probe. Columns 0, 1 and 2 feed each row item, and column 1 is the
        /// value compared with the stored selected probe.
        /// </summary>
        private List<List<string>> ProbeListtDetails;
        private objXml MyXml;
        /// <summary>
        /// Index of the chosen row in Mainitems, or -1 when nothing is chosen. The index only makes
        /// sense against the current rows, so every refill of the list resets or reapplies it.
        /// </summary>
        private int ProbeSelected;
        private List<CstLstAdpProbeItem> Mainitems;
        private CstLstAdpProbe Mainadapter;

        /// <summary>
        /// Tracks whether the bottom row is shown as enabled. TblBottomClick relies on it to pass
        /// true to ExitDpNSave only while a row is chosen.
        /// </summary>
        private bool BottomButtActiv = false;
        private Android.App.AlertDialog.Builder builder;
        

        /// <summary>
        /// Loop counter shared by the list click handler and FillMainListView; the loop in OnCreate
        /// declares its own local of the same name.
        /// </summary>
        private int i;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ProbeList);
            // Starts with no selection; the loop below sets it when a row matches the stored
            // selected probe.
            ProbeSelected = -1;


            
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(mToolbar);
            mToolbar.SetNavigationIcon(Resource.Drawable.back);
            



            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            mLeftDrawer = FindViewById<ListView>(Resource.Id.left_drawer);

            

            
            mRightDrawer = FindViewById<ListView>(Resource.Id.right_drawer);


            mListView = FindViewById<ListView>(Resource.Id.list);

            mLeftDrawer.Tag = 0;
            mRightDrawer.Tag = 1;


            // These titles are the exact strings matched by the switch in the drawer click
            // handler, so a renamed title must be renamed there too.
            List<CustomListAdapterItem> RightitemCustList = new List<CustomListAdapterItem>();
            RightitemCustList.Add(new CustomListAdapterItem("Add a Probe", Resource.Drawable.button_add));
            RightitemCustList.Add(new CustomListAdapterItem("Edit Selected", Resource.Drawable.Pencil));
            RightitemCustList.Add(new CustomListAdapterItem("Delete Selected", Resource.Drawable.bin));
            RightitemCustList.Add(new CustomListAdapterItem("Save", Resource.Drawable.save));
            RightitemCustList.Add(new CustomListAdapterItem("Reset Counter", Resource.Drawable.Replay));
            

            

            CustomListAdapterRightDrawer Rightadapter = new CustomListAdapterRightDrawer(this, RightitemCustList);
            
            mRightDrawer.Adapter = Rightadapter;



            // The toggle also receives configuration changes through OnConfigurationChanged.
            mDrawerToggle = new MyActionBarDrawerToggle(this, mDrawerLayout,
                Resource.String.openDrawer, Resource.String.closeDrawer);

            mDrawerLayout.SetDrawerListener(mDrawerToggle);

            TblAddaNewItem = this.FindViewById<TableRow>(Resource.Id.TblAddaNewItem);
            TblAddaNewItem.Click += delegate { TblAddaNewItemClick(); };

            TblBottom = this.FindViewById<TableRow>(Resource.Id.TblBottom);
            TblBottom.Click += delegate { TblBottomClick(); };

            MyXml = new objXml();
            // The rows are loaded while ProbeSelected is still -1. Both temp flags are then
            // cleared on every entry to this screen.
            ProbeListtDetails = MyXml.GetProbeList(ProbeSelected);
            MyXml.ProbeTempAdd(false);
            MyXml.ProbeTempModified(false);
            bool bl = false;
            string SelectedProbe = MyXml.GetSelectedProbe();
            Mainitems = new List<CstLstAdpProbeItem>();


            for (int i = 0; i < ProbeListtDetails.Count; i++)
            {

                // Marks each row whose column 1 equals the stored selected probe. If several rows
                // match, each gets a checked radio, but ProbeSelected keeps the last one.
                if(ProbeListtDetails[i][1] == SelectedProbe)
                {
                    bl = true;
                    ActivateBottomButt();
                    ProbeSelected = i;
                }
                else
                {
                    bl = false;
                }

                Mainitems.Add(new CstLstAdpProbeItem(ProbeListtDetails[i][0], ProbeListtDetails[i][1], ProbeListtDetails[i][2], bl));
            }

            
            Mainadapter = new CstLstAdpProbe(this, Mainitems);
            mListView.Adapter = Mainadapter;

            // Single choice: every radio is cleared, only the tapped row is set, and the adapter
            // then redraws the list.
            mListView.ItemClick += (sender, e) =>{
                ProbeSelected = e.Position;
                for (i = 0; i < Mainitems.Count; i++)
                {
                    Mainitems[i].RadioValue = false;
                }
                Mainitems[e.Position].RadioValue = true;
                Mainadapter.NotifyDataSetChanged();
                
                if (ProbeSelected > -1)
                {
                    ActivateBottomButt();

                }
                else
                {
                    DeActivateBottomButt();
                }

            };


            mRightDrawer.ItemClick += (sender, e) =>{

                var RightMsgboxSetup = new Android.App.AlertDialog.Builder(this);


                // Branches on the row title rather than its position, so the drawer rows can be
                // reordered without touching this switch.
                var RightPosSelected = Rightadapter.GetItemAtPosition(e.Position).Title;

                switch (RightPosSelected)
                {
                    case "Add a Probe":
                        // The add flag is set here and again in TblAddaNewItemClick; the add
                        // screen then opens and this activity finishes.
                        MyXml.ProbeTempAdd(true);
                        TblAddaNewItemClick();
                        break;

                    case "Edit Selected":
                        if (ProbeSelected == -1)
                        {
                            //SELECT PROBE
                            RightMsgboxSetup.SetMessage("No Probe Selected");
                            RightMsgboxSetup.SetPositiveButton("ok", delegate
                            {
                            });
                            var RightDialogSetup = RightMsgboxSetup.Create();
                            RightDialogSetup.Show();
                        }
                        else
                        {
                            // Edit raises the modify flag and passes the chosen row's two texts to
                            // SetProbe before the same add screen opens. TblAddaNewItemClick then
                            // raises the add flag, so both flags are true when AddNewProbe starts.
                            MyXml.ProbeTempModified(true);
                            MyXml.SetProbe(Mainadapter.GetItemAtPosition(ProbeSelected).MainText, Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText);
                            TblAddaNewItemClick();
                        }
                        break;
                    
                    case "Delete Selected":
                        if (ProbeSelected == -1)
                        {
                            //SELECT PROBE
                            RightMsgboxSetup.SetMessage("No Probe Selected");
                            RightMsgboxSetup.SetPositiveButton("ok", delegate
                            {
                            });
                            var RightDialogSetup = RightMsgboxSetup.Create();
                            RightDialogSetup.Show();
                        }
                        else
                        {
                            //DISPLAY CONFIRMATION
                            RightMsgboxSetup = new Android.App.AlertDialog.Builder(this);
                            RightMsgboxSetup.SetMessage("Delete Probe " + Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText + " ?");
                            RightMsgboxSetup.SetPositiveButton("OK", delegate
                            {
                                // On confirm, the probe held through SetProbe is cleared and the
                                // row is removed by its secondary text. The save flag is then
                                // raised, and the list is rebuilt with no selection, which also
                                // greys the bottom row.
                                MyXml.SetProbe("None", "None");

                                MyXml.DelTempProbe(Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText);
                                MyXml.SetProbeLIstSaveFlag(true);
                                FillMainListView(-1);
                            });
                            RightMsgboxSetup.SetNegativeButton("Cancel", delegate
                            {
                            });
                            var RightDialogSetup = RightMsgboxSetup.Create();
                            RightDialogSetup.Show();
                        }
                        break;
                    case "Save":
                        RightMsgboxSetup = new Android.App.AlertDialog.Builder(this);
                        RightMsgboxSetup.SetMessage("Do you whish to Save the current list of probes");
                        //Confirmation box
                        RightMsgboxSetup.SetPositiveButton("OK", delegate
                        {
                            // A confirmed save clears the save flag first, then saves with
                            // whatever GetSelectedProbe returns, so the stored choice is passed
                            // through unchanged.
                            MyXml.SetProbeLIstSaveFlag(false);
                            MyXml.SetProbe("None", "None");
                            MyXml.SaveProbes(MyXml.GetSelectedProbe());
                        });
                        RightMsgboxSetup.SetNegativeButton("Cancel", delegate
                        {
                        });
                        var RightDialog = RightMsgboxSetup.Create();
                        RightDialog.Show();
                        break;

                    case "Reset Counter":
                        if (ProbeSelected == -1)
                        {
                            //SELECT PROBE
                            RightMsgboxSetup.SetMessage("No Probe Selected");
                            RightMsgboxSetup.SetPositiveButton("ok", delegate
                            {
                            });
                            var RightDialogSetup = RightMsgboxSetup.Create();
                            RightDialogSetup.Show();
                        }
                        else
                        {
                            // Resets the chosen probe's counter by its secondary text, then
                            // refills the list with the same row still selected.
                            MyXml.ResetUtilization(Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText);
                            MyXml.SetProbeLIstSaveFlag(true);
                            FillMainListView(ProbeSelected);
                        }
                        break;
                }

            };

            // Runs after all the handlers are wired and clears the probe held through SetProbe
            // each time the screen is created.
            MyXml.SetProbe("None", "None");
            
        }

        private void GoBack()
        {
			ObjXmlGlobal GlobalXml = new ObjXmlGlobal();
            
            // An unset PrbBack key is created by GetValue, which returns None. None matches no
            // case, so no screen is started and this one stays open.
            switch (GlobalXml.GetValue("PrbBack"))
            { 
                case "Calibration":
                    StartActivity(new Intent(this, typeof(CalibrationMain)));
                    break;
                case "FieldTest":
                    StartActivity(new Intent(this, typeof(TestMain)));
                    break;
                case "Settings":
                    StartActivity(new Intent(this, typeof(SettingsMain)));
                    break;
                case "DataList":
                    StartActivity(new Intent(this, typeof(DataFiles)));
                    break;
            }
        }

        private void FillMainListView(int SelectedItem)
        {
            ProbeListtDetails.Clear();
            // The rows are fetched with the previous ProbeSelected, which is only then replaced by
            // SelectedItem. For example, after a delete the old index is passed here, and the
            // selection then becomes -1.
            ProbeListtDetails = MyXml.GetProbeList(ProbeSelected);
            bool bl = false;
            Mainitems.Clear();
            ProbeSelected = SelectedItem;
            
            for (i = 0; i < ProbeListtDetails.Count; i++)
            {
                if (ProbeSelected == i)
                {
                    bl = true;
                }
                else
                {
                    bl = false;
                }
                // Unlike in OnCreate, the checked row comes from SelectedItem rather than from the
                // stored selected probe.
                Mainitems.Add(new CstLstAdpProbeItem(ProbeListtDetails[i][0], ProbeListtDetails[i][1], ProbeListtDetails[i][2],bl));
            }

            
            // A new adapter is attached instead of notifying the old one, so Mainadapter always
            // refers to the items just built.
            Mainadapter = new CstLstAdpProbe(this, Mainitems);
            mListView.Adapter = Mainadapter;

            if (ProbeSelected > -1)
            {
                ActivateBottomButt();

            }
            else
            {
                DeActivateBottomButt();
            }
        }

        private void ActivateBottomButt()
        {
            var MyImgSave = FindViewById<ImageView>(Resource.Id.imgSave);
            var MyTxtSave = FindViewById<TextView>(Resource.Id.txtOpen);
            MyImgSave.SetImageResource(Resource.Drawable.save);
            // Enabled look: save icon with teal text. The disabled look below uses a grey back
            // icon with red text.
            int color1 = ContextCompat.GetColor(this, Resource.Color.material_deep_teal_500);
            Color TxtColor = new Color(color1);
            MyTxtSave.SetTextColor(TxtColor);
            BottomButtActiv = true;
        }
        private void DeActivateBottomButt()
        {
            var MyImgSave = FindViewById<ImageView>(Resource.Id.imgSave);
            var MyTxtSave = FindViewById<TextView>(Resource.Id.txtOpen);
            MyImgSave.SetImageResource(Resource.Drawable.back_gray);
            MyTxtSave.SetTextColor(Color.Red);
            BottomButtActiv = false;
        }
        public void TblAddaNewItemClick()
        {
            MyXml.ProbeTempAdd(true);
            Intent intent = new Intent(this, typeof(AddNewProbe));

            this.StartActivity(intent);
            // Finishing removes this screen, so the next visit rebuilds it through OnCreate.
            this.Finish();
        }

        public void TblBottomClick()
        {
            // With a row chosen, the bottom row exits and records that probe; otherwise it only
            // shows a notice.
            if(BottomButtActiv == true)
            {
                ExitDpNSave(true);
            }
            else
            {
                builder = new Android.App.AlertDialog.Builder(this);
                builder.SetMessage("No Probe selected");
                builder.SetPositiveButton("OK", delegate
                {
                });
                var Dialog = builder.Create();
                Dialog.Show();
            }
        }

        void ClearMainlistview(ListView MylistView)
        {
            
            MylistView.Adapter = null;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {


            switch (item.ItemId)
            {

                case Android.Resource.Id.Home:
                    // Home leaves without recording a selection: the held probe is cleared and
                    // ExitDpNSave receives false.
                    MyXml.SetProbe("None", "None");
                    ExitDpNSave(false);
                    return true;
                case Resource.Id.action_test:

                    // The action_test menu item toggles the right drawer and closes the left
                    // drawer when it opens the right one.
                    if (mDrawerLayout.IsDrawerOpen(mRightDrawer))
                    {
                        mDrawerLayout.CloseDrawer(mRightDrawer);
                    }
                    else
                    {
                        mDrawerLayout.OpenDrawer(mRightDrawer);
                        mDrawerLayout.CloseDrawer(mLeftDrawer);

                    }
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.settings_menu_main, menu);

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Stores whether the left drawer is open under the key DrawerState.
            if (mDrawerLayout.IsDrawerOpen((int)GravityFlags.Left))
            {
                outState.PutString("DrawerState", "Opened");
            }
            else
            {
                outState.PutString("DrawerState", "Closed");
            }

            base.OnSaveInstanceState(outState);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            mDrawerToggle.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// When SelectProbe is true, the chosen row is recorded as the selected probe on the way
        /// out. The no-save branch reads Mainadapter at ProbeSelected, so it depends on callers
        /// passing true only while a row is chosen, as TblBottomClick does.
        /// </summary>
        private void ExitDpNSave(bool SelectProbe)
        {
            
            var msgbox = new Android.App.AlertDialog.Builder(this);

            if (MyXml.ProbeNeedSave == true)
            {
                msgbox = new Android.App.AlertDialog.Builder(this);
                msgbox.SetMessage("Do you want to save change(s) ?");
                msgbox.SetPositiveButton("OK", delegate
                {
                    // The variable stays empty when no row is chosen.
                    string SelectedProbe = "";
                    if (ProbeSelected > -1)
                    {
                        SelectedProbe = Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText;
                    }

                    // Probes are saved with the previously stored selection, before
                    // SetSelectedProbe records the new one below.
                    MyXml.SaveProbes(MyXml.GetSelectedProbe());
                    MyXml.SetProbeLIstSaveFlag(false);
                    MyXml.ProbeTempAdd(false);
                    MyXml.ProbeTempModified(false);

                    if(SelectProbe == true)
                    {
                        MyXml.SetSelectedProbe(SelectedProbe);
                    }


                    GoBack();
                });
                msgbox.SetNegativeButton("Cancel", delegate
                {
                    // Cancel drops the pending state by clearing the save and temp flags without
                    // saving, and it records no selection.
                    MyXml.SetProbeLIstSaveFlag(false);
                    MyXml.ProbeTempAdd(false);
                    MyXml.ProbeTempModified(false);
                    GoBack();
                    
                });
                var dialog = msgbox.Create();
                dialog.Show();
            }
            else 
            {
                if (SelectProbe == true)
                {
                    MyXml.SetSelectedProbe(Mainadapter.GetItemAtPosition(ProbeSelected).SecondaryText);
                }
                GoBack();
            }
        }


        /// <summary>
        /// The empty body makes the hardware back key do nothing. This screen is left only through
        /// Home, the bottom row, or the add and edit actions.
        /// </summary>
        public override void OnBackPressed()
        {
            
        }


    }


}
