/*
 * Builds the translated captions for the app's eight menu entries once, at construction. Each
 * caption is looked up in the XML language table by the current language id, using the Android
 * string resource text as the key. The results go into public fields for menu code to read.
 */
using Android.App;
using Android.Content;
using System;
using System.Text;

namespace DpBoxReader
{
    class ObjMenuMultiLang
    {
        public string MenuHome,
            MenuSettings,
            MenuCalibration,
            MenuTest,
            MenuDataList,
            MenuInstrumentList,
            MenuProbeList,
            MenuQuickReading;

        public ObjMenuMultiLang(Activity DpContext , objXml MyXml)
        {
            // The language id is re-read and converted for every entry. If it cannot be converted
            // to a 16-bit integer, Convert.ToInt16 throws, and with no catch here construction
            // fails.
            MenuHome = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.title_activity_main));            
            MenuSettings = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.menu_settings_home));
            MenuCalibration = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.menu_calibration));
            MenuTest = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.menu_test));
            MenuDataList = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.menu_data_list));
            MenuInstrumentList = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.item_instrument));
            MenuProbeList = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.item_probe));
            MenuQuickReading = MyXml.GetLanguageString(Convert.ToInt16(MyXml.GetLanguageId()), DpContext.GetString(Resource.String.menu_q_test));
        }
    }
}
