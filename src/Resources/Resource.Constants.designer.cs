#pragma warning disable 1591

namespace DpBoxReader {
	
	
	/// <summary>Auto-generated class</summary>
	public partial class Resource {
		
		public partial class Animation {
			
			// aapt resource value: 0x7F010000
			public const int SfChart_Fade_In = 2130771968;
			
			// aapt resource value: 0x7F010001
			public const int SfChart_Fade_Out = 2130771969;
			
			// aapt resource value: 0x7F010002
			public const int SfChart_Scale_In = 2130771970;
			
			// aapt resource value: 0x7F010003
			public const int SfChart_Scale_Out = 2130771971;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7F020000
			public const int allowDraggingColumn = 2130837504;
			
			// aapt resource value: 0x7F020001
			public const int allowDraggingRow = 2130837505;
			
			// aapt resource value: 0x7F020002
			public const int allowEditing = 2130837506;
			
			// aapt resource value: 0x7F020003
			public const int allowGroupExpandCollapse = 2130837507;
			
			// aapt resource value: 0x7F020004
			public const int allowLoadMore = 2130837508;
			
			// aapt resource value: 0x7F020005
			public const int allowMultiSorting = 2130837509;
			
			// aapt resource value: 0x7F020006
			public const int allowNull = 2130837510;
			
			// aapt resource value: 0x7F020007
			public const int allowPullToRefresh = 2130837511;
			
			// aapt resource value: 0x7F020008
			public const int allowResizingColumn = 2130837512;
			
			// aapt resource value: 0x7F020009
			public const int allowSorting = 2130837513;
			
			// aapt resource value: 0x7F02000A
			public const int allowSwiping = 2130837514;
			
			// aapt resource value: 0x7F02000B
			public const int allowTriStateSorting = 2130837515;
			
			// aapt resource value: 0x7F02000C
			public const int alternationCount = 2130837516;
			
			// aapt resource value: 0x7F02000D
			public const int autoExpandGroups = 2130837517;
			
			// aapt resource value: 0x7F02000E
			public const int autoGenerateColumns = 2130837518;
			
			// aapt resource value: 0x7F02000F
			public const int borderColor = 2130837519;
			
			// aapt resource value: 0x7F020010
			public const int colorPalette = 2130837520;
			
			// aapt resource value: 0x7F020011
			public const int columnSizer = 2130837521;
			
			// aapt resource value: 0x7F020012
			public const int culture = 2130837522;
			
			// aapt resource value: 0x7F020013
			public const int deferredUpdateDelay = 2130837523;
			
			// aapt resource value: 0x7F020014
			public const int deferredUpdateEnabled = 2130837524;
			
			// aapt resource value: 0x7F020015
			public const int editorSelectionBehavior = 2130837525;
			
			// aapt resource value: 0x7F020016
			public const int editTapAction = 2130837526;
			
			// aapt resource value: 0x7F020017
			public const int enableGroupSeparator = 2130837527;
			
			// aapt resource value: 0x7F020018
			public const int enableTooltip = 2130837528;
			
			// aapt resource value: 0x7F020019
			public const int enableTrackball = 2130837529;
			
			// aapt resource value: 0x7F02001A
			public const int enableZooming = 2130837530;
			
			// aapt resource value: 0x7F02001B
			public const int fontSize = 2130837531;
			
			// aapt resource value: 0x7F02001C
			public const int frozenColumnsCount = 2130837532;
			
			// aapt resource value: 0x7F02001D
			public const int frozenRowsCount = 2130837533;
			
			// aapt resource value: 0x7F02001E
			public const int gridRowHeight = 2130837534;
			
			// aapt resource value: 0x7F02001F
			public const int gridSelectionMode = 2130837535;
			
			// aapt resource value: 0x7F020020
			public const int groupingMode = 2130837536;
			
			// aapt resource value: 0x7F020021
			public const int headerRowHeight = 2130837537;
			
			// aapt resource value: 0x7F020022
			public const int indentColumnWidth = 2130837538;
			
			// aapt resource value: 0x7F020023
			public const int isBusy = 2130837539;
			
			// aapt resource value: 0x7F020024
			public const int leftThumbBackground = 2130837540;
			
			// aapt resource value: 0x7F020025
			public const int leftThumbHeight = 2130837541;
			
			// aapt resource value: 0x7F020026
			public const int leftThumbLineColor = 2130837542;
			
			// aapt resource value: 0x7F020027
			public const int leftThumbLineWidth = 2130837543;
			
			// aapt resource value: 0x7F020028
			public const int leftThumbStroke = 2130837544;
			
			// aapt resource value: 0x7F020029
			public const int leftThumbStrokeWidth = 2130837545;
			
			// aapt resource value: 0x7F02002A
			public const int leftThumbWidth = 2130837546;
			
			// aapt resource value: 0x7F02002B
			public const int leftTooltipBackgroundColor = 2130837547;
			
			// aapt resource value: 0x7F02002C
			public const int leftTooltipMargin = 2130837548;
			
			// aapt resource value: 0x7F02002D
			public const int leftTooltipStrokeColor = 2130837549;
			
			// aapt resource value: 0x7F02002E
			public const int leftTooltipStrokeWidth = 2130837550;
			
			// aapt resource value: 0x7F02002F
			public const int leftTooltipTextColor = 2130837551;
			
			// aapt resource value: 0x7F020030
			public const int leftTooltipTextSize = 2130837552;
			
			// aapt resource value: 0x7F020031
			public const int legendDockPosition = 2130837553;
			
			// aapt resource value: 0x7F020032
			public const int legendIconHeight = 2130837554;
			
			// aapt resource value: 0x7F020033
			public const int legendIconWidth = 2130837555;
			
			// aapt resource value: 0x7F020034
			public const int legendItemMarginBottom = 2130837556;
			
			// aapt resource value: 0x7F020035
			public const int legendItemMarginLeft = 2130837557;
			
			// aapt resource value: 0x7F020036
			public const int legendItemMarginRight = 2130837558;
			
			// aapt resource value: 0x7F020037
			public const int legendItemMarginTop = 2130837559;
			
			// aapt resource value: 0x7F020038
			public const int legendOrientation = 2130837560;
			
			// aapt resource value: 0x7F020039
			public const int legendTitleText = 2130837561;
			
			// aapt resource value: 0x7F02003A
			public const int legendVisibility = 2130837562;
			
			// aapt resource value: 0x7F02003B
			public const int loadMorePosition = 2130837563;
			
			// aapt resource value: 0x7F02003C
			public const int loadMoreText = 2130837564;
			
			// aapt resource value: 0x7F02003D
			public const int majorScaleGridLineColor = 2130837565;
			
			// aapt resource value: 0x7F02003E
			public const int majorScaleGridLineWidth = 2130837566;
			
			// aapt resource value: 0x7F02003F
			public const int majorScaleLabelAlignment = 2130837567;
			
			// aapt resource value: 0x7F020040
			public const int majorScaleLabelBackground = 2130837568;
			
			// aapt resource value: 0x7F020041
			public const int majorScaleLabelFormat = 2130837569;
			
			// aapt resource value: 0x7F020042
			public const int majorScaleLabelMargin = 2130837570;
			
			// aapt resource value: 0x7F020043
			public const int majorScaleLabelStroke = 2130837571;
			
			// aapt resource value: 0x7F020044
			public const int majorScaleLabelStrokeWidth = 2130837572;
			
			// aapt resource value: 0x7F020045
			public const int majorScaleLabelTextColor = 2130837573;
			
			// aapt resource value: 0x7F020046
			public const int majorScaleLabelTextSize = 2130837574;
			
			// aapt resource value: 0x7F020047
			public const int majorScalePosition = 2130837575;
			
			// aapt resource value: 0x7F020048
			public const int majorScaleSelectedLabelBackground = 2130837576;
			
			// aapt resource value: 0x7F020049
			public const int majorScaleSelectedLabelMargin = 2130837577;
			
			// aapt resource value: 0x7F02004A
			public const int majorScaleSelectedLabelStroke = 2130837578;
			
			// aapt resource value: 0x7F02004B
			public const int majorScaleSelectedLabelStrokeWidth = 2130837579;
			
			// aapt resource value: 0x7F02004C
			public const int majorScaleSelectedLabelTextColor = 2130837580;
			
			// aapt resource value: 0x7F02004D
			public const int majorScaleSelectedLabelTextSize = 2130837581;
			
			// aapt resource value: 0x7F02004E
			public const int majorScaleTickColor = 2130837582;
			
			// aapt resource value: 0x7F02004F
			public const int majorScaleTickWidth = 2130837583;
			
			// aapt resource value: 0x7F020050
			public const int majorScaleVisibility = 2130837584;
			
			// aapt resource value: 0x7F020051
			public const int maximumDecimalDigits = 2130837585;
			
			// aapt resource value: 0x7F020052
			public const int maximumValue = 2130837586;
			
			// aapt resource value: 0x7F020053
			public const int maxSwipeOffset = 2130837587;
			
			// aapt resource value: 0x7F020054
			public const int minimumValue = 2130837588;
			
			// aapt resource value: 0x7F020055
			public const int minorScaleGridLineColor = 2130837589;
			
			// aapt resource value: 0x7F020056
			public const int minorScaleGridLineWidth = 2130837590;
			
			// aapt resource value: 0x7F020057
			public const int minorScaleLabelAlignment = 2130837591;
			
			// aapt resource value: 0x7F020058
			public const int minorScaleLabelBackground = 2130837592;
			
			// aapt resource value: 0x7F020059
			public const int minorScaleLabelFormat = 2130837593;
			
			// aapt resource value: 0x7F02005A
			public const int minorScaleLabelMargin = 2130837594;
			
			// aapt resource value: 0x7F02005B
			public const int minorScaleLabelStroke = 2130837595;
			
			// aapt resource value: 0x7F02005C
			public const int minorScaleLabelStrokeWidth = 2130837596;
			
			// aapt resource value: 0x7F02005D
			public const int minorScaleLabelTextColor = 2130837597;
			
			// aapt resource value: 0x7F02005E
			public const int minorScaleLabelTextSize = 2130837598;
			
			// aapt resource value: 0x7F02005F
			public const int minorScalePosition = 2130837599;
			
			// aapt resource value: 0x7F020060
			public const int minorScaleSelectedLabelBackground = 2130837600;
			
			// aapt resource value: 0x7F020061
			public const int minorScaleSelectedLabelMargin = 2130837601;
			
			// aapt resource value: 0x7F020062
			public const int minorScaleSelectedLabelStroke = 2130837602;
			
			// aapt resource value: 0x7F020063
			public const int minorScaleSelectedLabelStrokeWidth = 2130837603;
			
			// aapt resource value: 0x7F020064
			public const int minorScaleSelectedLabelTextColor = 2130837604;
			
			// aapt resource value: 0x7F020065
			public const int minorScaleSelectedLabelTextSize = 2130837605;
			
			// aapt resource value: 0x7F020066
			public const int minorScaleTickColor = 2130837606;
			
			// aapt resource value: 0x7F020067
			public const int minorScaleTickWidth = 2130837607;
			
			// aapt resource value: 0x7F020068
			public const int minorScaleVisibility = 2130837608;
			
			// aapt resource value: 0x7F020069
			public const int numberFormat = 2130837609;
			
			// aapt resource value: 0x7F02006A
			public const int numericButtonBackground = 2130837610;
			
			// aapt resource value: 0x7F02006B
			public const int numericButtonCount = 2130837611;
			
			// aapt resource value: 0x7F02006C
			public const int numericTextBoxValue = 2130837612;
			
			// aapt resource value: 0x7F02006D
			public const int orientation = 2130837613;
			
			// aapt resource value: 0x7F02006E
			public const int overlayColor = 2130837614;
			
			// aapt resource value: 0x7F02006F
			public const int pageCount = 2130837615;
			
			// aapt resource value: 0x7F020070
			public const int pageSize = 2130837616;
			
			// aapt resource value: 0x7F020071
			public const int parsingMode = 2130837617;
			
			// aapt resource value: 0x7F020072
			public const int percentDisplayMode = 2130837618;
			
			// aapt resource value: 0x7F020073
			public const int resizingMode = 2130837619;
			
			// aapt resource value: 0x7F020074
			public const int rightThumbBackground = 2130837620;
			
			// aapt resource value: 0x7F020075
			public const int rightThumbHeight = 2130837621;
			
			// aapt resource value: 0x7F020076
			public const int rightThumbLineColor = 2130837622;
			
			// aapt resource value: 0x7F020077
			public const int rightThumbLineWidth = 2130837623;
			
			// aapt resource value: 0x7F020078
			public const int rightThumbStroke = 2130837624;
			
			// aapt resource value: 0x7F020079
			public const int rightThumbStrokeWidth = 2130837625;
			
			// aapt resource value: 0x7F02007A
			public const int rightThumbWidth = 2130837626;
			
			// aapt resource value: 0x7F02007B
			public const int rightTooltipBackground = 2130837627;
			
			// aapt resource value: 0x7F02007C
			public const int rightTooltipMargin = 2130837628;
			
			// aapt resource value: 0x7F02007D
			public const int rightTooltipStroke = 2130837629;
			
			// aapt resource value: 0x7F02007E
			public const int rightTooltipStrokeWidth = 2130837630;
			
			// aapt resource value: 0x7F02007F
			public const int rightTooltipTextColor = 2130837631;
			
			// aapt resource value: 0x7F020080
			public const int rightTooltipTextSize = 2130837632;
			
			// aapt resource value: 0x7F020081
			public const int rowHeaderWidth = 2130837633;
			
			// aapt resource value: 0x7F020082
			public const int scrollingMode = 2130837634;
			
			// aapt resource value: 0x7F020083
			public const int selectAllOnFocus = 2130837635;
			
			// aapt resource value: 0x7F020084
			public const int selectedIndex = 2130837636;
			
			// aapt resource value: 0x7F020085
			public const int selectionForeground = 2130837637;
			
			// aapt resource value: 0x7F020086
			public const int showMajorGridLines = 2130837638;
			
			// aapt resource value: 0x7F020087
			public const int showMinorGridLines = 2130837639;
			
			// aapt resource value: 0x7F020088
			public const int showRowHeader = 2130837640;
			
			// aapt resource value: 0x7F020089
			public const int sortTapAction = 2130837641;
			
			// aapt resource value: 0x7F02008A
			public const int titleBackgroundColor = 2130837642;
			
			// aapt resource value: 0x7F02008B
			public const int titleColor = 2130837643;
			
			// aapt resource value: 0x7F02008C
			public const int titlePaddingBottom = 2130837644;
			
			// aapt resource value: 0x7F02008D
			public const int titlePaddingLeft = 2130837645;
			
			// aapt resource value: 0x7F02008E
			public const int titlePaddingRight = 2130837646;
			
			// aapt resource value: 0x7F02008F
			public const int titlePaddingTop = 2130837647;
			
			// aapt resource value: 0x7F020090
			public const int titleSize = 2130837648;
			
			// aapt resource value: 0x7F020091
			public const int titleText = 2130837649;
			
			// aapt resource value: 0x7F020092
			public const int tooltipDisplayMode = 2130837650;
			
			// aapt resource value: 0x7F020093
			public const int tooltipFormat = 2130837651;
			
			// aapt resource value: 0x7F020094
			public const int useOnDemandPaging = 2130837652;
			
			// aapt resource value: 0x7F020095
			public const int valueChangeMode = 2130837653;
			
			// aapt resource value: 0x7F020096
			public const int verticalOverScrollMode = 2130837654;
			
			// aapt resource value: 0x7F020097
			public const int viewRangeEnd = 2130837655;
			
			// aapt resource value: 0x7F020098
			public const int viewRangeStart = 2130837656;
			
			// aapt resource value: 0x7F020099
			public const int watermark = 2130837657;
			
			// aapt resource value: 0x7F02009A
			public const int watermarkColor = 2130837658;
			
			// aapt resource value: 0x7F02009B
			public const int xAxis = 2130837659;
			
			// aapt resource value: 0x7F02009C
			public const int xAxisLineColor = 2130837660;
			
			// aapt resource value: 0x7F02009D
			public const int xAxisLineWidth = 2130837661;
			
			// aapt resource value: 0x7F02009E
			public const int xAxisMajorGridLineColor = 2130837662;
			
			// aapt resource value: 0x7F02009F
			public const int xAxisMajorGridLineWidth = 2130837663;
			
			// aapt resource value: 0x7F0200A0
			public const int xAxisTitleBackgroundColor = 2130837664;
			
			// aapt resource value: 0x7F0200A1
			public const int xAxisTitleSize = 2130837665;
			
			// aapt resource value: 0x7F0200A2
			public const int xAxisTitleText = 2130837666;
			
			// aapt resource value: 0x7F0200A3
			public const int xAxisTitleTextColor = 2130837667;
			
			// aapt resource value: 0x7F0200A4
			public const int yAxis = 2130837668;
			
			// aapt resource value: 0x7F0200A5
			public const int yAxisLineColor = 2130837669;
			
			// aapt resource value: 0x7F0200A6
			public const int yAxisLineWidth = 2130837670;
			
			// aapt resource value: 0x7F0200A7
			public const int yAxisMajorGridLineColor = 2130837671;
			
			// aapt resource value: 0x7F0200A8
			public const int yAxisMajorGridLineWidth = 2130837672;
			
			// aapt resource value: 0x7F0200A9
			public const int yAxisTitleBackgroundColor = 2130837673;
			
			// aapt resource value: 0x7F0200AA
			public const int yAxisTitleSize = 2130837674;
			
			// aapt resource value: 0x7F0200AB
			public const int yAxisTitleText = 2130837675;
			
			// aapt resource value: 0x7F0200AC
			public const int yAxisTitleTextColor = 2130837676;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7F040000
			public const int ActiveTextColor = 2130968576;
			
			// aapt resource value: 0x7F040001
			public const int BottomCheckGreen = 2130968577;
			
			// aapt resource value: 0x7F040002
			public const int colorGreen = 2130968578;
			
			// aapt resource value: 0x7F040003
			public const int colorSecondary = 2130968579;
			
			// aapt resource value: 0x7F040004
			public const int Green = 2130968580;
			
			// aapt resource value: 0x7F040005
			public const int LightGreen = 2130968581;
			
			// aapt resource value: 0x7F040006
			public const int material_deep_teal_500 = 2130968582;
			
			// aapt resource value: 0x7F040007
			public const int Red = 2130968583;
			
			// aapt resource value: 0x7F040008
			public const int stratus_green = 2130968584;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7F050000
			public const int abc_action_bar_content_inset_material = 2131034112;
			
			// aapt resource value: 0x7F050001
			public const int abc_action_bar_content_inset_with_nav = 2131034113;
			
			// aapt resource value: 0x7F050002
			public const int abc_action_bar_default_height_material = 2131034114;
			
			// aapt resource value: 0x7F050003
			public const int abc_action_bar_default_padding_end_material = 2131034115;
			
			// aapt resource value: 0x7F050004
			public const int abc_action_bar_default_padding_start_material = 2131034116;
			
			// aapt resource value: 0x7F050005
			public const int abc_action_bar_elevation_material = 2131034117;
			
			// aapt resource value: 0x7F050006
			public const int abc_action_bar_icon_vertical_padding_material = 2131034118;
			
			// aapt resource value: 0x7F050007
			public const int abc_action_bar_overflow_padding_end_material = 2131034119;
			
			// aapt resource value: 0x7F050008
			public const int abc_action_bar_overflow_padding_start_material = 2131034120;
			
			// aapt resource value: 0x7F050009
			public const int abc_action_bar_stacked_max_height = 2131034121;
			
			// aapt resource value: 0x7F05000A
			public const int abc_action_bar_stacked_tab_max_width = 2131034122;
			
			// aapt resource value: 0x7F05000B
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131034123;
			
			// aapt resource value: 0x7F05000C
			public const int abc_action_bar_subtitle_top_margin_material = 2131034124;
			
			// aapt resource value: 0x7F05000D
			public const int abc_action_button_min_height_material = 2131034125;
			
			// aapt resource value: 0x7F05000E
			public const int abc_action_button_min_width_material = 2131034126;
			
			// aapt resource value: 0x7F05000F
			public const int abc_action_button_min_width_overflow_material = 2131034127;
			
			// aapt resource value: 0x7F050010
			public const int abc_alert_dialog_button_bar_height = 2131034128;
			
			// aapt resource value: 0x7F050011
			public const int abc_alert_dialog_button_dimen = 2131034129;
			
			// aapt resource value: 0x7F050012
			public const int abc_button_inset_horizontal_material = 2131034130;
			
			// aapt resource value: 0x7F050013
			public const int abc_button_inset_vertical_material = 2131034131;
			
			// aapt resource value: 0x7F050014
			public const int abc_button_padding_horizontal_material = 2131034132;
			
			// aapt resource value: 0x7F050015
			public const int abc_button_padding_vertical_material = 2131034133;
			
			// aapt resource value: 0x7F050016
			public const int abc_cascading_menus_min_smallest_width = 2131034134;
			
			// aapt resource value: 0x7F050017
			public const int abc_config_prefDialogWidth = 2131034135;
			
			// aapt resource value: 0x7F050018
			public const int abc_control_corner_material = 2131034136;
			
			// aapt resource value: 0x7F050019
			public const int abc_control_inset_material = 2131034137;
			
			// aapt resource value: 0x7F05001A
			public const int abc_control_padding_material = 2131034138;
			
			// aapt resource value: 0x7F05001B
			public const int abc_dialog_corner_radius_material = 2131034139;
			
			// aapt resource value: 0x7F05001C
			public const int abc_dialog_fixed_height_major = 2131034140;
			
			// aapt resource value: 0x7F05001D
			public const int abc_dialog_fixed_height_minor = 2131034141;
			
			// aapt resource value: 0x7F05001E
			public const int abc_dialog_fixed_width_major = 2131034142;
			
			// aapt resource value: 0x7F05001F
			public const int abc_dialog_fixed_width_minor = 2131034143;
			
			// aapt resource value: 0x7F050020
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131034144;
			
			// aapt resource value: 0x7F050021
			public const int abc_dialog_list_padding_top_no_title = 2131034145;
			
			// aapt resource value: 0x7F050022
			public const int abc_dialog_min_width_major = 2131034146;
			
			// aapt resource value: 0x7F050023
			public const int abc_dialog_min_width_minor = 2131034147;
			
			// aapt resource value: 0x7F050024
			public const int abc_dialog_padding_material = 2131034148;
			
			// aapt resource value: 0x7F050025
			public const int abc_dialog_padding_top_material = 2131034149;
			
			// aapt resource value: 0x7F050026
			public const int abc_dialog_title_divider_material = 2131034150;
			
			// aapt resource value: 0x7F050027
			public const int abc_disabled_alpha_material_dark = 2131034151;
			
			// aapt resource value: 0x7F050028
			public const int abc_disabled_alpha_material_light = 2131034152;
			
			// aapt resource value: 0x7F050029
			public const int abc_dropdownitem_icon_width = 2131034153;
			
			// aapt resource value: 0x7F05002A
			public const int abc_dropdownitem_text_padding_left = 2131034154;
			
			// aapt resource value: 0x7F05002B
			public const int abc_dropdownitem_text_padding_right = 2131034155;
			
			// aapt resource value: 0x7F05002C
			public const int abc_edit_text_inset_bottom_material = 2131034156;
			
			// aapt resource value: 0x7F05002D
			public const int abc_edit_text_inset_horizontal_material = 2131034157;
			
			// aapt resource value: 0x7F05002E
			public const int abc_edit_text_inset_top_material = 2131034158;
			
			// aapt resource value: 0x7F05002F
			public const int abc_floating_window_z = 2131034159;
			
			// aapt resource value: 0x7F050030
			public const int abc_list_item_padding_horizontal_material = 2131034160;
			
			// aapt resource value: 0x7F050031
			public const int abc_panel_menu_list_width = 2131034161;
			
			// aapt resource value: 0x7F050032
			public const int abc_progress_bar_height_material = 2131034162;
			
			// aapt resource value: 0x7F050033
			public const int abc_search_view_preferred_height = 2131034163;
			
			// aapt resource value: 0x7F050034
			public const int abc_search_view_preferred_width = 2131034164;
			
			// aapt resource value: 0x7F050035
			public const int abc_seekbar_track_background_height_material = 2131034165;
			
			// aapt resource value: 0x7F050036
			public const int abc_seekbar_track_progress_height_material = 2131034166;
			
			// aapt resource value: 0x7F050037
			public const int abc_select_dialog_padding_start_material = 2131034167;
			
			// aapt resource value: 0x7F050038
			public const int abc_switch_padding = 2131034168;
			
			// aapt resource value: 0x7F050039
			public const int abc_text_size_body_1_material = 2131034169;
			
			// aapt resource value: 0x7F05003A
			public const int abc_text_size_body_2_material = 2131034170;
			
			// aapt resource value: 0x7F05003B
			public const int abc_text_size_button_material = 2131034171;
			
			// aapt resource value: 0x7F05003C
			public const int abc_text_size_caption_material = 2131034172;
			
			// aapt resource value: 0x7F05003D
			public const int abc_text_size_display_1_material = 2131034173;
			
			// aapt resource value: 0x7F05003E
			public const int abc_text_size_display_2_material = 2131034174;
			
			// aapt resource value: 0x7F05003F
			public const int abc_text_size_display_3_material = 2131034175;
			
			// aapt resource value: 0x7F050040
			public const int abc_text_size_display_4_material = 2131034176;
			
			// aapt resource value: 0x7F050041
			public const int abc_text_size_headline_material = 2131034177;
			
			// aapt resource value: 0x7F050042
			public const int abc_text_size_large_material = 2131034178;
			
			// aapt resource value: 0x7F050043
			public const int abc_text_size_medium_material = 2131034179;
			
			// aapt resource value: 0x7F050044
			public const int abc_text_size_menu_header_material = 2131034180;
			
			// aapt resource value: 0x7F050045
			public const int abc_text_size_menu_material = 2131034181;
			
			// aapt resource value: 0x7F050046
			public const int abc_text_size_small_material = 2131034182;
			
			// aapt resource value: 0x7F050047
			public const int abc_text_size_subhead_material = 2131034183;
			
			// aapt resource value: 0x7F050048
			public const int abc_text_size_subtitle_material_toolbar = 2131034184;
			
			// aapt resource value: 0x7F050049
			public const int abc_text_size_title_material = 2131034185;
			
			// aapt resource value: 0x7F05004A
			public const int abc_text_size_title_material_toolbar = 2131034186;
			
			// aapt resource value: 0x7F05004B
			public const int compat_button_inset_horizontal_material = 2131034187;
			
			// aapt resource value: 0x7F05004C
			public const int compat_button_inset_vertical_material = 2131034188;
			
			// aapt resource value: 0x7F05004D
			public const int compat_button_padding_horizontal_material = 2131034189;
			
			// aapt resource value: 0x7F05004E
			public const int compat_button_padding_vertical_material = 2131034190;
			
			// aapt resource value: 0x7F05004F
			public const int compat_control_corner_material = 2131034191;
			
			// aapt resource value: 0x7F050050
			public const int compat_notification_large_icon_max_height = 2131034192;
			
			// aapt resource value: 0x7F050051
			public const int compat_notification_large_icon_max_width = 2131034193;
			
			// aapt resource value: 0x7F050052
			public const int disabled_alpha_material_dark = 2131034194;
			
			// aapt resource value: 0x7F050053
			public const int disabled_alpha_material_light = 2131034195;
			
			// aapt resource value: 0x7F050054
			public const int highlight_alpha_material_colored = 2131034196;
			
			// aapt resource value: 0x7F050055
			public const int highlight_alpha_material_dark = 2131034197;
			
			// aapt resource value: 0x7F050056
			public const int highlight_alpha_material_light = 2131034198;
			
			// aapt resource value: 0x7F050057
			public const int hint_alpha_material_dark = 2131034199;
			
			// aapt resource value: 0x7F050058
			public const int hint_alpha_material_light = 2131034200;
			
			// aapt resource value: 0x7F050059
			public const int hint_pressed_alpha_material_dark = 2131034201;
			
			// aapt resource value: 0x7F05005A
			public const int hint_pressed_alpha_material_light = 2131034202;
			
			// aapt resource value: 0x7F05005B
			public const int notification_action_icon_size = 2131034203;
			
			// aapt resource value: 0x7F05005C
			public const int notification_action_text_size = 2131034204;
			
			// aapt resource value: 0x7F05005D
			public const int notification_big_circle_margin = 2131034205;
			
			// aapt resource value: 0x7F05005E
			public const int notification_content_margin_start = 2131034206;
			
			// aapt resource value: 0x7F05005F
			public const int notification_large_icon_height = 2131034207;
			
			// aapt resource value: 0x7F050060
			public const int notification_large_icon_width = 2131034208;
			
			// aapt resource value: 0x7F050061
			public const int notification_main_column_padding_top = 2131034209;
			
			// aapt resource value: 0x7F050062
			public const int notification_media_narrow_margin = 2131034210;
			
			// aapt resource value: 0x7F050063
			public const int notification_right_icon_size = 2131034211;
			
			// aapt resource value: 0x7F050064
			public const int notification_right_side_padding_top = 2131034212;
			
			// aapt resource value: 0x7F050065
			public const int notification_small_icon_background_padding = 2131034213;
			
			// aapt resource value: 0x7F050066
			public const int notification_small_icon_size_as_large = 2131034214;
			
			// aapt resource value: 0x7F050067
			public const int notification_subtext_size = 2131034215;
			
			// aapt resource value: 0x7F050068
			public const int notification_top_pad = 2131034216;
			
			// aapt resource value: 0x7F050069
			public const int notification_top_pad_large_text = 2131034217;
			
			// aapt resource value: 0x7F05006A
			public const int subtitle_corner_radius = 2131034218;
			
			// aapt resource value: 0x7F05006B
			public const int subtitle_outline_width = 2131034219;
			
			// aapt resource value: 0x7F05006C
			public const int subtitle_shadow_offset = 2131034220;
			
			// aapt resource value: 0x7F05006D
			public const int subtitle_shadow_radius = 2131034221;
			
			// aapt resource value: 0x7F05006E
			public const int tooltip_corner_radius = 2131034222;
			
			// aapt resource value: 0x7F05006F
			public const int tooltip_horizontal_padding = 2131034223;
			
			// aapt resource value: 0x7F050070
			public const int tooltip_margin = 2131034224;
			
			// aapt resource value: 0x7F050071
			public const int tooltip_precise_anchor_extra_offset = 2131034225;
			
			// aapt resource value: 0x7F050072
			public const int tooltip_precise_anchor_threshold = 2131034226;
			
			// aapt resource value: 0x7F050073
			public const int tooltip_vertical_padding = 2131034227;
			
			// aapt resource value: 0x7F050074
			public const int tooltip_y_offset_non_touch = 2131034228;
			
			// aapt resource value: 0x7F050075
			public const int tooltip_y_offset_touch = 2131034229;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7F060000
			public const int abc_ab_share_pack_mtrl_alpha = 2131099648;
			
			// aapt resource value: 0x7F060001
			public const int abc_action_bar_item_background_material = 2131099649;
			
			// aapt resource value: 0x7F060002
			public const int abc_btn_borderless_material = 2131099650;
			
			// aapt resource value: 0x7F060003
			public const int abc_btn_check_material = 2131099651;
			
			// aapt resource value: 0x7F060004
			public const int abc_btn_check_to_on_mtrl_000 = 2131099652;
			
			// aapt resource value: 0x7F060005
			public const int abc_btn_check_to_on_mtrl_015 = 2131099653;
			
			// aapt resource value: 0x7F060006
			public const int abc_btn_colored_material = 2131099654;
			
			// aapt resource value: 0x7F060007
			public const int abc_btn_default_mtrl_shape = 2131099655;
			
			// aapt resource value: 0x7F060008
			public const int abc_btn_radio_material = 2131099656;
			
			// aapt resource value: 0x7F060009
			public const int abc_btn_radio_to_on_mtrl_000 = 2131099657;
			
			// aapt resource value: 0x7F06000A
			public const int abc_btn_radio_to_on_mtrl_015 = 2131099658;
			
			// aapt resource value: 0x7F06000B
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131099659;
			
			// aapt resource value: 0x7F06000C
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131099660;
			
			// aapt resource value: 0x7F06000D
			public const int abc_cab_background_internal_bg = 2131099661;
			
			// aapt resource value: 0x7F06000E
			public const int abc_cab_background_top_material = 2131099662;
			
			// aapt resource value: 0x7F06000F
			public const int abc_cab_background_top_mtrl_alpha = 2131099663;
			
			// aapt resource value: 0x7F060010
			public const int abc_control_background_material = 2131099664;
			
			// aapt resource value: 0x7F060011
			public const int abc_dialog_material_background = 2131099665;
			
			// aapt resource value: 0x7F060012
			public const int abc_edit_text_material = 2131099666;
			
			// aapt resource value: 0x7F060013
			public const int abc_ic_ab_back_material = 2131099667;
			
			// aapt resource value: 0x7F060014
			public const int abc_ic_arrow_drop_right_black_24dp = 2131099668;
			
			// aapt resource value: 0x7F060015
			public const int abc_ic_clear_material = 2131099669;
			
			// aapt resource value: 0x7F060016
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131099670;
			
			// aapt resource value: 0x7F060017
			public const int abc_ic_go_search_api_material = 2131099671;
			
			// aapt resource value: 0x7F060018
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131099672;
			
			// aapt resource value: 0x7F060019
			public const int abc_ic_menu_cut_mtrl_alpha = 2131099673;
			
			// aapt resource value: 0x7F06001A
			public const int abc_ic_menu_overflow_material = 2131099674;
			
			// aapt resource value: 0x7F06001B
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131099675;
			
			// aapt resource value: 0x7F06001C
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131099676;
			
			// aapt resource value: 0x7F06001D
			public const int abc_ic_menu_share_mtrl_alpha = 2131099677;
			
			// aapt resource value: 0x7F06001E
			public const int abc_ic_search_api_material = 2131099678;
			
			// aapt resource value: 0x7F06001F
			public const int abc_ic_star_black_16dp = 2131099679;
			
			// aapt resource value: 0x7F060020
			public const int abc_ic_star_black_36dp = 2131099680;
			
			// aapt resource value: 0x7F060021
			public const int abc_ic_star_black_48dp = 2131099681;
			
			// aapt resource value: 0x7F060022
			public const int abc_ic_star_half_black_16dp = 2131099682;
			
			// aapt resource value: 0x7F060023
			public const int abc_ic_star_half_black_36dp = 2131099683;
			
			// aapt resource value: 0x7F060024
			public const int abc_ic_star_half_black_48dp = 2131099684;
			
			// aapt resource value: 0x7F060025
			public const int abc_ic_voice_search_api_material = 2131099685;
			
			// aapt resource value: 0x7F060026
			public const int abc_item_background_holo_dark = 2131099686;
			
			// aapt resource value: 0x7F060027
			public const int abc_item_background_holo_light = 2131099687;
			
			// aapt resource value: 0x7F060028
			public const int abc_list_divider_material = 2131099688;
			
			// aapt resource value: 0x7F060029
			public const int abc_list_divider_mtrl_alpha = 2131099689;
			
			// aapt resource value: 0x7F06002A
			public const int abc_list_focused_holo = 2131099690;
			
			// aapt resource value: 0x7F06002B
			public const int abc_list_longpressed_holo = 2131099691;
			
			// aapt resource value: 0x7F06002C
			public const int abc_list_pressed_holo_dark = 2131099692;
			
			// aapt resource value: 0x7F06002D
			public const int abc_list_pressed_holo_light = 2131099693;
			
			// aapt resource value: 0x7F06002E
			public const int abc_list_selector_background_transition_holo_dark = 2131099694;
			
			// aapt resource value: 0x7F06002F
			public const int abc_list_selector_background_transition_holo_light = 2131099695;
			
			// aapt resource value: 0x7F060030
			public const int abc_list_selector_disabled_holo_dark = 2131099696;
			
			// aapt resource value: 0x7F060031
			public const int abc_list_selector_disabled_holo_light = 2131099697;
			
			// aapt resource value: 0x7F060032
			public const int abc_list_selector_holo_dark = 2131099698;
			
			// aapt resource value: 0x7F060033
			public const int abc_list_selector_holo_light = 2131099699;
			
			// aapt resource value: 0x7F060034
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131099700;
			
			// aapt resource value: 0x7F060035
			public const int abc_popup_background_mtrl_mult = 2131099701;
			
			// aapt resource value: 0x7F060036
			public const int abc_ratingbar_indicator_material = 2131099702;
			
			// aapt resource value: 0x7F060037
			public const int abc_ratingbar_material = 2131099703;
			
			// aapt resource value: 0x7F060038
			public const int abc_ratingbar_small_material = 2131099704;
			
			// aapt resource value: 0x7F060039
			public const int abc_scrubber_control_off_mtrl_alpha = 2131099705;
			
			// aapt resource value: 0x7F06003A
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131099706;
			
			// aapt resource value: 0x7F06003B
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131099707;
			
			// aapt resource value: 0x7F06003C
			public const int abc_scrubber_primary_mtrl_alpha = 2131099708;
			
			// aapt resource value: 0x7F06003D
			public const int abc_scrubber_track_mtrl_alpha = 2131099709;
			
			// aapt resource value: 0x7F06003E
			public const int abc_seekbar_thumb_material = 2131099710;
			
			// aapt resource value: 0x7F06003F
			public const int abc_seekbar_tick_mark_material = 2131099711;
			
			// aapt resource value: 0x7F060040
			public const int abc_seekbar_track_material = 2131099712;
			
			// aapt resource value: 0x7F060041
			public const int abc_spinner_mtrl_am_alpha = 2131099713;
			
			// aapt resource value: 0x7F060042
			public const int abc_spinner_textfield_background_material = 2131099714;
			
			// aapt resource value: 0x7F060043
			public const int abc_switch_thumb_material = 2131099715;
			
			// aapt resource value: 0x7F060044
			public const int abc_switch_track_mtrl_alpha = 2131099716;
			
			// aapt resource value: 0x7F060045
			public const int abc_tab_indicator_material = 2131099717;
			
			// aapt resource value: 0x7F060046
			public const int abc_tab_indicator_mtrl_alpha = 2131099718;
			
			// aapt resource value: 0x7F06004E
			public const int abc_textfield_activated_mtrl_alpha = 2131099726;
			
			// aapt resource value: 0x7F06004F
			public const int abc_textfield_default_mtrl_alpha = 2131099727;
			
			// aapt resource value: 0x7F060050
			public const int abc_textfield_search_activated_mtrl_alpha = 2131099728;
			
			// aapt resource value: 0x7F060051
			public const int abc_textfield_search_default_mtrl_alpha = 2131099729;
			
			// aapt resource value: 0x7F060052
			public const int abc_textfield_search_material = 2131099730;
			
			// aapt resource value: 0x7F060047
			public const int abc_text_cursor_material = 2131099719;
			
			// aapt resource value: 0x7F060048
			public const int abc_text_select_handle_left_mtrl_dark = 2131099720;
			
			// aapt resource value: 0x7F060049
			public const int abc_text_select_handle_left_mtrl_light = 2131099721;
			
			// aapt resource value: 0x7F06004A
			public const int abc_text_select_handle_middle_mtrl_dark = 2131099722;
			
			// aapt resource value: 0x7F06004B
			public const int abc_text_select_handle_middle_mtrl_light = 2131099723;
			
			// aapt resource value: 0x7F06004C
			public const int abc_text_select_handle_right_mtrl_dark = 2131099724;
			
			// aapt resource value: 0x7F06004D
			public const int abc_text_select_handle_right_mtrl_light = 2131099725;
			
			// aapt resource value: 0x7F060053
			public const int abc_vector_test = 2131099731;
			
			// aapt resource value: 0x7F060100
			public const int action_bar_home = 2131099904;
			
			// aapt resource value: 0x7F060101
			public const int Alarm_v = 2131099905;
			
			// aapt resource value: 0x7F060102
			public const int Alarm_v3 = 2131099906;
			
			// aapt resource value: 0x7F060054
			public const int AppLogo = 2131099732;
			
			// aapt resource value: 0x7F060055
			public const int AppLogoLarge = 2131099733;
			
			// aapt resource value: 0x7F060103
			public const int apply24 = 2131099907;
			
			// aapt resource value: 0x7F060104
			public const int apply24Neg = 2131099908;
			
			// aapt resource value: 0x7F060056
			public const int apptheme_btn_radio_holo_light = 2131099734;
			
			// aapt resource value: 0x7F060057
			public const int apptheme_btn_radio_off_disabled_focused_holo_light = 2131099735;
			
			// aapt resource value: 0x7F060058
			public const int apptheme_btn_radio_off_disabled_holo_light = 2131099736;
			
			// aapt resource value: 0x7F060059
			public const int apptheme_btn_radio_off_focused_holo_light = 2131099737;
			
			// aapt resource value: 0x7F06005A
			public const int apptheme_btn_radio_off_holo_light = 2131099738;
			
			// aapt resource value: 0x7F06005B
			public const int apptheme_btn_radio_off_pressed_holo_light = 2131099739;
			
			// aapt resource value: 0x7F06005C
			public const int apptheme_btn_radio_on_disabled_focused_holo_light = 2131099740;
			
			// aapt resource value: 0x7F06005D
			public const int apptheme_btn_radio_on_disabled_holo_light = 2131099741;
			
			// aapt resource value: 0x7F06005E
			public const int apptheme_btn_radio_on_focused_holo_light = 2131099742;
			
			// aapt resource value: 0x7F06005F
			public const int apptheme_btn_radio_on_holo_light = 2131099743;
			
			// aapt resource value: 0x7F060060
			public const int apptheme_btn_radio_on_pressed_holo_light = 2131099744;
			
			// aapt resource value: 0x7F060105
			public const int arrow_back_final = 2131099909;
			
			// aapt resource value: 0x7F060061
			public const int Ascending = 2131099745;
			
			// aapt resource value: 0x7F060106
			public const int back = 2131099910;
			
			// aapt resource value: 0x7F060107
			public const int Back1 = 2131099911;
			
			// aapt resource value: 0x7F060108
			public const int back32white = 2131099912;
			
			// aapt resource value: 0x7F060109
			public const int back_gray = 2131099913;
			
			// aapt resource value: 0x7F06010A
			public const int BackArrow = 2131099914;
			
			// aapt resource value: 0x7F06010B
			public const int backarrow = 2131099915;
			
			// aapt resource value: 0x7F060062
			public const int BackWhite = 2131099746;
			
			// aapt resource value: 0x7F060063
			public const int BackWhiteAndroid = 2131099747;
			
			// aapt resource value: 0x7F06010C
			public const int bars3 = 2131099916;
			
			// aapt resource value: 0x7F060064
			public const int Batt_05 = 2131099748;
			
			// aapt resource value: 0x7F060065
			public const int Batt_15 = 2131099749;
			
			// aapt resource value: 0x7F060066
			public const int Batt_25 = 2131099750;
			
			// aapt resource value: 0x7F060067
			public const int Batt_35 = 2131099751;
			
			// aapt resource value: 0x7F060068
			public const int Batt_45 = 2131099752;
			
			// aapt resource value: 0x7F060069
			public const int Batt_55 = 2131099753;
			
			// aapt resource value: 0x7F06006A
			public const int Batt_Alarm = 2131099754;
			
			// aapt resource value: 0x7F06006B
			public const int Batt_Icon = 2131099755;
			
			// aapt resource value: 0x7F06010D
			public const int battery333 = 2131099917;
			
			// aapt resource value: 0x7F06010E
			public const int battery500 = 2131099918;
			
			// aapt resource value: 0x7F06010F
			public const int battery667 = 2131099919;
			
			// aapt resource value: 0x7F060110
			public const int batteryAlmostEmpty24 = 2131099920;
			
			// aapt resource value: 0x7F060111
			public const int batteryempty24 = 2131099921;
			
			// aapt resource value: 0x7F06006C
			public const int BB50 = 2131099756;
			
			// aapt resource value: 0x7F06006D
			public const int BB51 = 2131099757;
			
			// aapt resource value: 0x7F06006E
			public const int BB52 = 2131099758;
			
			// aapt resource value: 0x7F06006F
			public const int BB53 = 2131099759;
			
			// aapt resource value: 0x7F060070
			public const int BB54 = 2131099760;
			
			// aapt resource value: 0x7F060071
			public const int BB55 = 2131099761;
			
			// aapt resource value: 0x7F060112
			public const int bin = 2131099922;
			
			// aapt resource value: 0x7F060072
			public const int blank = 2131099762;
			
			// aapt resource value: 0x7F060073
			public const int BlueButton = 2131099763;
			
			// aapt resource value: 0x7F060074
			public const int BluethootIcon = 2131099764;
			
			// aapt resource value: 0x7F060113
			public const int braincalib = 2131099923;
			
			// aapt resource value: 0x7F060075
			public const int BtCalDwn = 2131099765;
			
			// aapt resource value: 0x7F060076
			public const int BtCalUp = 2131099766;
			
			// aapt resource value: 0x7F060077
			public const int BtFieldDwn = 2131099767;
			
			// aapt resource value: 0x7F060078
			public const int BtFieldUp = 2131099768;
			
			// aapt resource value: 0x7F060079
			public const int Burst = 2131099769;
			
			// aapt resource value: 0x7F060114
			public const int button_add = 2131099924;
			
			// aapt resource value: 0x7F060115
			public const int cal_btn_dw_2 = 2131099925;
			
			// aapt resource value: 0x7F060116
			public const int cal_btn_dw_ok_2 = 2131099926;
			
			// aapt resource value: 0x7F060117
			public const int Calibrate = 2131099927;
			
			// aapt resource value: 0x7F06007A
			public const int Calibration = 2131099770;
			
			// aapt resource value: 0x7F060118
			public const int Calibration1 = 2131099928;
			
			// aapt resource value: 0x7F06007B
			public const int Calibration3 = 2131099771;
			
			// aapt resource value: 0x7F06007C
			public const int CalibrationSmall = 2131099772;
			
			// aapt resource value: 0x7F06007D
			public const int CalibrationType = 2131099773;
			
			// aapt resource value: 0x7F06007E
			public const int CalID = 2131099774;
			
			// aapt resource value: 0x7F06007F
			public const int CalID2 = 2131099775;
			
			// aapt resource value: 0x7F060080
			public const int Caution = 2131099776;
			
			// aapt resource value: 0x7F060119
			public const int CheckGrey = 2131099929;
			
			// aapt resource value: 0x7F06011A
			public const int CheckWhite = 2131099930;
			
			// aapt resource value: 0x7F06011B
			public const int circle_green = 2131099931;
			
			// aapt resource value: 0x7F06011C
			public const int circle_red = 2131099932;
			
			// aapt resource value: 0x7F06011D
			public const int counterclockwise = 2131099933;
			
			// aapt resource value: 0x7F06011E
			public const int counterclockwise1 = 2131099934;
			
			// aapt resource value: 0x7F06011F
			public const int counterclockwise2 = 2131099935;
			
			// aapt resource value: 0x7F060120
			public const int counterclockwise3 = 2131099936;
			
			// aapt resource value: 0x7F060081
			public const int Data = 2131099777;
			
			// aapt resource value: 0x7F060082
			public const int Data2 = 2131099778;
			
			// aapt resource value: 0x7F060083
			public const int DataList = 2131099779;
			
			// aapt resource value: 0x7F060084
			public const int Datas = 2131099780;
			
			// aapt resource value: 0x7F060085
			public const int DateAndTimeIcon = 2131099781;
			
			// aapt resource value: 0x7F060086
			public const int DeleteSelected = 2131099782;
			
			// aapt resource value: 0x7F060087
			public const int Descending = 2131099783;
			
			// aapt resource value: 0x7F060121
			public const int distico = 2131099937;
			
			// aapt resource value: 0x7F060088
			public const int DmpAllDown = 2131099784;
			
			// aapt resource value: 0x7F060089
			public const int DmpAllUp = 2131099785;
			
			// aapt resource value: 0x7F06008A
			public const int DmpAvgDown = 2131099786;
			
			// aapt resource value: 0x7F06008B
			public const int DmpAvgUp = 2131099787;
			
			// aapt resource value: 0x7F06008C
			public const int DmpD1Down = 2131099788;
			
			// aapt resource value: 0x7F06008D
			public const int DmpD1Up = 2131099789;
			
			// aapt resource value: 0x7F06008E
			public const int DmpD2Down2 = 2131099790;
			
			// aapt resource value: 0x7F06008F
			public const int DmpD2Up = 2131099791;
			
			// aapt resource value: 0x7F060090
			public const int DmpD3Down2 = 2131099792;
			
			// aapt resource value: 0x7F060091
			public const int DmpD3Up = 2131099793;
			
			// aapt resource value: 0x7F060092
			public const int DmpGridAllDown = 2131099794;
			
			// aapt resource value: 0x7F060093
			public const int DmpGridAllDown1 = 2131099795;
			
			// aapt resource value: 0x7F060094
			public const int DmpGridAllUp = 2131099796;
			
			// aapt resource value: 0x7F060095
			public const int DmpGridAllUp1 = 2131099797;
			
			// aapt resource value: 0x7F060096
			public const int DmpGridDown = 2131099798;
			
			// aapt resource value: 0x7F060097
			public const int DmpGridUp = 2131099799;
			
			// aapt resource value: 0x7F060098
			public const int DmpIDown = 2131099800;
			
			// aapt resource value: 0x7F060099
			public const int DmpIUp = 2131099801;
			
			// aapt resource value: 0x7F06009A
			public const int DownIcon = 2131099802;
			
			// aapt resource value: 0x7F06009C
			public const int DragDown = 2131099804;
			
			// aapt resource value: 0x7F06009D
			public const int DragUp = 2131099805;
			
			// aapt resource value: 0x7F06009B
			public const int Drag_and_Drop_Icon = 2131099803;
			
			// aapt resource value: 0x7F06009E
			public const int EditSelected = 2131099806;
			
			// aapt resource value: 0x7F06009F
			public const int error2 = 2131099807;
			
			// aapt resource value: 0x7F060122
			public const int Field4 = 2131099938;
			
			// aapt resource value: 0x7F060123
			public const int Field41 = 2131099939;
			
			// aapt resource value: 0x7F0600A0
			public const int FirstPageIcon = 2131099808;
			
			// aapt resource value: 0x7F0600A1
			public const int ForwardBlackSml = 2131099809;
			
			// aapt resource value: 0x7F0600A2
			public const int ForwardBlueL = 2131099810;
			
			// aapt resource value: 0x7F0600A3
			public const int ForwardGreySml = 2131099811;
			
			// aapt resource value: 0x7F0600A4
			public const int ForwardRedLSml = 2131099812;
			
			// aapt resource value: 0x7F0600A5
			public const int ForwardRedSml = 2131099813;
			
			// aapt resource value: 0x7F0600A6
			public const int ForwardSolridorBlue = 2131099814;
			
			// aapt resource value: 0x7F060124
			public const int full_battery24 = 2131099940;
			
			// aapt resource value: 0x7F060125
			public const int goto_icon = 2131099941;
			
			// aapt resource value: 0x7F060126
			public const int goto_icon_gray = 2131099942;
			
			// aapt resource value: 0x7F0600A7
			public const int GreenButton = 2131099815;
			
			// aapt resource value: 0x7F060127
			public const int GreenCircle = 2131099943;
			
			// aapt resource value: 0x7F0600A8
			public const int GreenPlay = 2131099816;
			
			// aapt resource value: 0x7F0600A9
			public const int GreenPlay2 = 2131099817;
			
			// aapt resource value: 0x7F060128
			public const int grid = 2131099944;
			
			// aapt resource value: 0x7F060129
			public const int grid1 = 2131099945;
			
			// aapt resource value: 0x7F06012A
			public const int grid2 = 2131099946;
			
			// aapt resource value: 0x7F06012B
			public const int grid__1_ = 2131099947;
			
			// aapt resource value: 0x7F0600AA
			public const int GroupCollapse = 2131099818;
			
			// aapt resource value: 0x7F0600AB
			public const int GroupExpander = 2131099819;
			
			// aapt resource value: 0x7F0600AC
			public const int GroupIcon_Android = 2131099820;
			
			// aapt resource value: 0x7F0600AD
			public const int Home = 2131099821;
			
			// aapt resource value: 0x7F06012C
			public const int Home1 = 2131099948;
			
			// aapt resource value: 0x7F06012D
			public const int homeico = 2131099949;
			
			// aapt resource value: 0x7F06012E
			public const int horizontalprogressbar = 2131099950;
			
			// aapt resource value: 0x7F06012F
			public const int horizontalprogressbar2 = 2131099951;
			
			// aapt resource value: 0x7F060130
			public const int ic_action_back_arrow = 2131099952;
			
			// aapt resource value: 0x7F060131
			public const int ic_action_navigation_arrow_back = 2131099953;
			
			// aapt resource value: 0x7F060132
			public const int ic_action_play = 2131099954;
			
			// aapt resource value: 0x7F060133
			public const int ic_action_stop_object = 2131099955;
			
			// aapt resource value: 0x7F060134
			public const int ic_arrow_back_24dp = 2131099956;
			
			// aapt resource value: 0x7F060135
			public const int ic_arrow_back_black_24dp = 2131099957;
			
			// aapt resource value: 0x7F060136
			public const int ic_play_1 = 2131099958;
			
			// aapt resource value: 0x7F060137
			public const int ic_reorder_white_48dp = 2131099959;
			
			// aapt resource value: 0x7F060138
			public const int ic_stop = 2131099960;
			
			// aapt resource value: 0x7F0600B1
			public const int Icon = 2131099825;
			
			// aapt resource value: 0x7F0600B2
			public const int Icon2 = 2131099826;
			
			// aapt resource value: 0x7F0600AE
			public const int ic_action_help = 2131099822;
			
			// aapt resource value: 0x7F0600AF
			public const int ic_action_refresh = 2131099823;
			
			// aapt resource value: 0x7F0600B0
			public const int ic_bluetooth_white = 2131099824;
			
			// aapt resource value: 0x7F060139
			public const int information = 2131099961;
			
			// aapt resource value: 0x7F06013A
			public const int information2 = 2131099962;
			
			// aapt resource value: 0x7F06013B
			public const int InstrumentList = 2131099963;
			
			// aapt resource value: 0x7F0600B3
			public const int InstrumentNotSet = 2131099827;
			
			// aapt resource value: 0x7F0600B4
			public const int LanguageAndKeyboardIcon = 2131099828;
			
			// aapt resource value: 0x7F0600B5
			public const int LastPageIcon = 2131099829;
			
			// aapt resource value: 0x7F06013C
			public const int left_arrow = 2131099964;
			
			// aapt resource value: 0x7F0600B6
			public const int LightSeperator = 2131099830;
			
			// aapt resource value: 0x7F0600B7
			public const int LogoDpBoxReader = 2131099831;
			
			// aapt resource value: 0x7F0600B8
			public const int LogoDpBoxReader1 = 2131099832;
			
			// aapt resource value: 0x7F0600B9
			public const int LogoDpBoxReader2 = 2131099833;
			
			// aapt resource value: 0x7F0600BA
			public const int LogoSolridor2 = 2131099834;
			
			// aapt resource value: 0x7F0600BB
			public const int LogoSolridor3 = 2131099835;
			
			// aapt resource value: 0x7F06013D
			public const int mdatalist3 = 2131099965;
			
			// aapt resource value: 0x7F06013E
			public const int menuico = 2131099966;
			
			// aapt resource value: 0x7F06013F
			public const int MyHomeButtonIcon = 2131099967;
			
			// aapt resource value: 0x7F0600BC
			public const int Nav = 2131099836;
			
			// aapt resource value: 0x7F0600BD
			public const int Nav2 = 2131099837;
			
			// aapt resource value: 0x7F060140
			public const int nbc = 2131099968;
			
			// aapt resource value: 0x7F060141
			public const int ncc = 2131099969;
			
			// aapt resource value: 0x7F060142
			public const int ncd = 2131099970;
			
			// aapt resource value: 0x7F0600BE
			public const int NextPageIcon = 2131099838;
			
			// aapt resource value: 0x7F0600BF
			public const int notification_action_background = 2131099839;
			
			// aapt resource value: 0x7F0600C0
			public const int notification_bg = 2131099840;
			
			// aapt resource value: 0x7F0600C1
			public const int notification_bg_low = 2131099841;
			
			// aapt resource value: 0x7F0600C2
			public const int notification_bg_low_normal = 2131099842;
			
			// aapt resource value: 0x7F0600C3
			public const int notification_bg_low_pressed = 2131099843;
			
			// aapt resource value: 0x7F0600C4
			public const int notification_bg_normal = 2131099844;
			
			// aapt resource value: 0x7F0600C5
			public const int notification_bg_normal_pressed = 2131099845;
			
			// aapt resource value: 0x7F0600C6
			public const int notification_icon_background = 2131099846;
			
			// aapt resource value: 0x7F0600C7
			public const int notification_template_icon_bg = 2131099847;
			
			// aapt resource value: 0x7F0600C8
			public const int notification_template_icon_low_bg = 2131099848;
			
			// aapt resource value: 0x7F0600C9
			public const int notification_tile_bg = 2131099849;
			
			// aapt resource value: 0x7F0600CA
			public const int notify_panel_notification_icon_bg = 2131099850;
			
			// aapt resource value: 0x7F060143
			public const int nottimer = 2131099971;
			
			// aapt resource value: 0x7F060144
			public const int Pencil = 2131099972;
			
			// aapt resource value: 0x7F0600CB
			public const int Play2 = 2131099851;
			
			// aapt resource value: 0x7F060145
			public const int PlayIcono = 2131099973;
			
			// aapt resource value: 0x7F0600CC
			public const int PlusBlack = 2131099852;
			
			// aapt resource value: 0x7F0600CD
			public const int PlusBlue = 2131099853;
			
			// aapt resource value: 0x7F0600CE
			public const int PlusBlueL = 2131099854;
			
			// aapt resource value: 0x7F0600CF
			public const int PlusSolridorBlue = 2131099855;
			
			// aapt resource value: 0x7F0600D0
			public const int PrevPageIcon = 2131099856;
			
			// aapt resource value: 0x7F060146
			public const int Probe = 2131099974;
			
			// aapt resource value: 0x7F0600D1
			public const int progressbar = 2131099857;
			
			// aapt resource value: 0x7F060147
			public const int progressbar2 = 2131099975;
			
			// aapt resource value: 0x7F0600D2
			public const int ProgressBarDmpC = 2131099858;
			
			// aapt resource value: 0x7F060148
			public const int qckrdico = 2131099976;
			
			// aapt resource value: 0x7F0600D3
			public const int QRCode = 2131099859;
			
			// aapt resource value: 0x7F0600D4
			public const int QrCodeIcon = 2131099860;
			
			// aapt resource value: 0x7F060149
			public const int Quickread = 2131099977;
			
			// aapt resource value: 0x7F0600D5
			public const int QuickReading = 2131099861;
			
			// aapt resource value: 0x7F0600D6
			public const int QuickReading2 = 2131099862;
			
			// aapt resource value: 0x7F0600D7
			public const int RadioButton = 2131099863;
			
			// aapt resource value: 0x7F06014A
			public const int rbc = 2131099978;
			
			// aapt resource value: 0x7F06014B
			public const int rcc = 2131099979;
			
			// aapt resource value: 0x7F06014C
			public const int rcd = 2131099980;
			
			// aapt resource value: 0x7F0600D8
			public const int RChrtDwn = 2131099864;
			
			// aapt resource value: 0x7F0600D9
			public const int RChrtUp = 2131099865;
			
			// aapt resource value: 0x7F0600DA
			public const int ReadytoRunTest = 2131099866;
			
			// aapt resource value: 0x7F0600DB
			public const int RedButton = 2131099867;
			
			// aapt resource value: 0x7F06014D
			public const int RedCircle = 2131099981;
			
			// aapt resource value: 0x7F06014E
			public const int Replay = 2131099982;
			
			// aapt resource value: 0x7F0600DC
			public const int ResetCounter = 2131099868;
			
			// aapt resource value: 0x7F0600DD
			public const int ResetCounterSml = 2131099869;
			
			// aapt resource value: 0x7F0600DE
			public const int ResizingIcon = 2131099870;
			
			// aapt resource value: 0x7F0600DF
			public const int RGidDwn = 2131099871;
			
			// aapt resource value: 0x7F0600E0
			public const int RGidUp = 2131099872;
			
			// aapt resource value: 0x7F0600E1
			public const int RIdDwn = 2131099873;
			
			// aapt resource value: 0x7F0600E2
			public const int RIdUp = 2131099874;
			
			// aapt resource value: 0x7F0600E3
			public const int RiskOfBurst1 = 2131099875;
			
			// aapt resource value: 0x7F0600E4
			public const int RiskOfBurst2 = 2131099876;
			
			// aapt resource value: 0x7F06014F
			public const int save = 2131099983;
			
			// aapt resource value: 0x7F060150
			public const int SaveOff = 2131099984;
			
			// aapt resource value: 0x7F060151
			public const int SaveOn = 2131099985;
			
			// aapt resource value: 0x7F060152
			public const int sensorlistico = 2131099986;
			
			// aapt resource value: 0x7F060153
			public const int setico = 2131099987;
			
			// aapt resource value: 0x7F060154
			public const int settest = 2131099988;
			
			// aapt resource value: 0x7F060155
			public const int Setting1 = 2131099989;
			
			// aapt resource value: 0x7F060156
			public const int signal_bars = 2131099990;
			
			// aapt resource value: 0x7F060157
			public const int signal_bars2 = 2131099991;
			
			// aapt resource value: 0x7F060158
			public const int signal_bars3 = 2131099992;
			
			// aapt resource value: 0x7F0600E5
			public const int SolridorLogo = 2131099877;
			
			// aapt resource value: 0x7F0600E6
			public const int Save = 2131099878;
			
			// aapt resource value: 0x7F0600E7
			public const int SelectInstrumentIcon = 2131099879;
			
			// aapt resource value: 0x7F0600E8
			public const int SelectProbe = 2131099880;
			
			// aapt resource value: 0x7F0600E9
			public const int SelectProbeIcon = 2131099881;
			
			// aapt resource value: 0x7F0600EA
			public const int SelextInstrument = 2131099882;
			
			// aapt resource value: 0x7F0600EB
			public const int SerialNumberIcon = 2131099883;
			
			// aapt resource value: 0x7F0600EC
			public const int SetCountdownTimer = 2131099884;
			
			// aapt resource value: 0x7F0600ED
			public const int setting = 2131099885;
			
			// aapt resource value: 0x7F0600EF
			public const int setting_small = 2131099887;
			
			// aapt resource value: 0x7F0600EE
			public const int setting_sm_Black = 2131099886;
			
			// aapt resource value: 0x7F0600F0
			public const int Sort = 2131099888;
			
			// aapt resource value: 0x7F0600F1
			public const int SortDescending = 2131099889;
			
			// aapt resource value: 0x7F060159
			public const int Spreadsheet = 2131099993;
			
			// aapt resource value: 0x7F06015A
			public const int StartTest = 2131099994;
			
			// aapt resource value: 0x7F0600F2
			public const int Stop = 2131099890;
			
			// aapt resource value: 0x7F06015B
			public const int StopIcono = 2131099995;
			
			// aapt resource value: 0x7F06015C
			public const int StopTest = 2131099996;
			
			// aapt resource value: 0x7F0600F3
			public const int SwContact2 = 2131099891;
			
			// aapt resource value: 0x7F06015D
			public const int switch1 = 2131099997;
			
			// aapt resource value: 0x7F06015E
			public const int switch2 = 2131099998;
			
			// aapt resource value: 0x7F0600F4
			public const int SwStandard = 2131099892;
			
			// aapt resource value: 0x7F06015F
			public const int Test = 2131099999;
			
			// aapt resource value: 0x7F0600F5
			public const int Tests = 2131099893;
			
			// aapt resource value: 0x7F0600F6
			public const int tests_small = 2131099894;
			
			// aapt resource value: 0x7F0600F7
			public const int ThreeDotIcon = 2131099895;
			
			// aapt resource value: 0x7F060160
			public const int timer = 2131100000;
			
			// aapt resource value: 0x7F0600F8
			public const int tooltip_frame_dark = 2131099896;
			
			// aapt resource value: 0x7F0600F9
			public const int tooltip_frame_light = 2131099897;
			
			// aapt resource value: 0x7F0600FA
			public const int TxtBorder = 2131099898;
			
			// aapt resource value: 0x7F0600FB
			public const int UnitsIcon = 2131099899;
			
			// aapt resource value: 0x7F0600FC
			public const int UpIcon = 2131099900;
			
			// aapt resource value: 0x7F0600FD
			public const int WhiteBlank = 2131099901;
			
			// aapt resource value: 0x7F0600FE
			public const int WhitePlus = 2131099902;
			
			// aapt resource value: 0x7F0600FF
			public const int YellowBurst = 2131099903;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7F0A0000
			public const int activity_goodmanjackunits = 2131361792;
			
			// aapt resource value: 0x7F0A0001
			public const int activity_main = 2131361793;
			
			// aapt resource value: 0x7F0A0002
			public const int activity_reviewgmj = 2131361794;
			
			// aapt resource value: 0x7F0A0003
			public const int AddNewInstrument = 2131361795;
			
			// aapt resource value: 0x7F0A0004
			public const int Astm = 2131361796;
			
			// aapt resource value: 0x7F0A0005
			public const int Battery = 2131361797;
			
			// aapt resource value: 0x7F0A0006
			public const int cal1 = 2131361798;
			
			// aapt resource value: 0x7F0A0007
			public const int CalCreate = 2131361799;
			
			// aapt resource value: 0x7F0A0008
			public const int Calib2 = 2131361800;
			
			// aapt resource value: 0x7F0A0009
			public const int calib3 = 2131361801;
			
			// aapt resource value: 0x7F0A000A
			public const int calibration = 2131361802;
			
			// aapt resource value: 0x7F0A000B
			public const int calibration_main = 2131361803;
			
			// aapt resource value: 0x7F0A000C
			public const int calibration_type = 2131361804;
			
			// aapt resource value: 0x7F0A000D
			public const int chart_layout = 2131361805;
			
			// aapt resource value: 0x7F0A000E
			public const int chart_legend = 2131361806;
			
			// aapt resource value: 0x7F0A000F
			public const int chart_legend_item = 2131361807;
			
			// aapt resource value: 0x7F0A0010
			public const int CTLFieldDmpTestGoodManJack = 2131361808;
			
			// aapt resource value: 0x7F0A0011
			public const int customactivityoldlistitem = 2131361809;
			
			// aapt resource value: 0x7F0A0012
			public const int Data_Files = 2131361810;
			
			// aapt resource value: 0x7F0A0013
			public const int DateNTime = 2131361811;
			
			// aapt resource value: 0x7F0A0014
			public const int DmpCal = 2131361812;
			
			// aapt resource value: 0x7F0A002A
			public const int DmpTimer = 2131361834;
			
			// aapt resource value: 0x7F0A002B
			public const int DpList = 2131361835;
			
			// aapt resource value: 0x7F0A0015
			public const int FieldTest = 2131361813;
			
			// aapt resource value: 0x7F0A0016
			public const int FieldTestDMP = 2131361814;
			
			// aapt resource value: 0x7F0A0017
			public const int FieldTestID = 2131361815;
			
			// aapt resource value: 0x7F0A0018
			public const int ListAdapterCstOption2L = 2131361816;
			
			// aapt resource value: 0x7F0A0019
			public const int ListAdapterCstProbe = 2131361817;
			
			// aapt resource value: 0x7F0A001A
			public const int ListAdapterDMPGrid = 2131361818;
			
			// aapt resource value: 0x7F0A001B
			public const int ListAdapterDMPGridAll = 2131361819;
			
			// aapt resource value: 0x7F0A001C
			public const int ListAdapterDpDetailUpDownDir = 2131361820;
			
			// aapt resource value: 0x7F0A001D
			public const int ListAdapterGrid = 2131361821;
			
			// aapt resource value: 0x7F0A001E
			public const int ListViewCustomLayout = 2131361822;
			
			// aapt resource value: 0x7F0A002C
			public const int MesurUnitMain = 2131361836;
			
			// aapt resource value: 0x7F0A001F
			public const int NewProbe = 2131361823;
			
			// aapt resource value: 0x7F0A0020
			public const int ProbeList = 2131361824;
			
			// aapt resource value: 0x7F0A0021
			public const int QkRead = 2131361825;
			
			// aapt resource value: 0x7F0A0022
			public const int range_navigator_layout = 2131361826;
			
			// aapt resource value: 0x7F0A002D
			public const int reviewchart = 2131361837;
			
			// aapt resource value: 0x7F0A0023
			public const int reviewdmp = 2131361827;
			
			// aapt resource value: 0x7F0A0024
			public const int ScrollViewer = 2131361828;
			
			// aapt resource value: 0x7F0A0025
			public const int settings_main = 2131361829;
			
			// aapt resource value: 0x7F0A0026
			public const int si = 2131361830;
			
			// aapt resource value: 0x7F0A0027
			public const int support_simple_spinner_dropdown_item = 2131361831;
			
			// aapt resource value: 0x7F0A002E
			public const int test_main = 2131361838;
			
			// aapt resource value: 0x7F0A0028
			public const int USerLayoutIso = 2131361832;
			
			// aapt resource value: 0x7F0A0029
			public const int UserLayoutLng = 2131361833;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7F0B0000
			public const int settings_menu_main = 2131427328;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7F0C0000
			public const int ic_arrow_back = 2131492864;
			
			// aapt resource value: 0x7F0C0001
			public const int ic_back = 2131492865;
			
			// aapt resource value: 0x7F0C0002
			public const int ic_no = 2131492866;
			
			// aapt resource value: 0x7F0C0003
			public const int ic_scan = 2131492867;
			
			// aapt resource value: 0x7F0C0004
			public const int noun_1299551 = 2131492868;
			
			// aapt resource value: 0x7F0C0005
			public const int noun_1556763 = 2131492869;
			
			// aapt resource value: 0x7F0C0006
			public const int noun_1783319 = 2131492870;
			
			// aapt resource value: 0x7F0C0007
			public const int noun_1910230 = 2131492871;
			
			// aapt resource value: 0x7F0C0008
			public const int noun_1910233 = 2131492872;
			
			// aapt resource value: 0x7F0C0009
			public const int noun_1964556 = 2131492873;
			
			// aapt resource value: 0x7F0C000A
			public const int noun_2400180 = 2131492874;
			
			// aapt resource value: 0x7F0C000B
			public const int noun_500011 = 2131492875;
			
			// aapt resource value: 0x7F0C000C
			public const int noun_502308 = 2131492876;
			
			// aapt resource value: 0x7F0C000D
			public const int noun_863843 = 2131492877;
			
			// aapt resource value: 0x7F0C000E
			public const int noun_confcheck_753914 = 2131492878;
			
			// aapt resource value: 0x7F0C000F
			public const int noun_time = 2131492879;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7F0D0000
			public const int CalDisconnect_alert = 2131558400;
			
			// aapt resource value: 0x7F0D0001
			public const int Calibration = 2131558401;
			
			// aapt resource value: 0x7F0D0002
			public const int Close_Connectionmngs = 2131558402;
			
			// aapt resource value: 0x7F0D0003
			public const int closeDrawer = 2131558403;
			
			// aapt resource value: 0x7F0D0004
			public const int CurSelctedInstrument = 2131558404;
			
			// aapt resource value: 0x7F0D0005
			public const int Custom = 2131558405;
			
			// aapt resource value: 0x7F0D0006
			public const int DataFiles = 2131558406;
			
			// aapt resource value: 0x7F0D0007
			public const int Defaul = 2131558407;
			
			// aapt resource value: 0x7F0D0008
			public const int DisconnectMsg = 2131558408;
			
			// aapt resource value: 0x7F0D0009
			public const int Englishlang = 2131558409;
			
			// aapt resource value: 0x7F0D000A
			public const int ExitReading = 2131558410;
			
			// aapt resource value: 0x7F0D000B
			public const int FileSave = 2131558411;
			
			// aapt resource value: 0x7F0D000C
			public const int Frenchlang = 2131558412;
			
			// aapt resource value: 0x7F0D000D
			public const int GetLasDevc = 2131558413;
			
			// aapt resource value: 0x7F0D000E
			public const int id_settings = 2131558414;
			
			// aapt resource value: 0x7F0D000F
			public const int item_instrument = 2131558415;
			
			// aapt resource value: 0x7F0D0010
			public const int item_probe = 2131558416;
			
			// aapt resource value: 0x7F0D0011
			public const int library_name = 2131558417;
			
			// aapt resource value: 0x7F0D0012
			public const int menu_calibration = 2131558418;
			
			// aapt resource value: 0x7F0D0013
			public const int menu_data_list = 2131558419;
			
			// aapt resource value: 0x7F0D0014
			public const int menu_q_test = 2131558420;
			
			// aapt resource value: 0x7F0D0015
			public const int menu_settings_home = 2131558421;
			
			// aapt resource value: 0x7F0D0016
			public const int menu_test = 2131558422;
			
			// aapt resource value: 0x7F0D0017
			public const int Msetdatentime = 2131558423;
			
			// aapt resource value: 0x7F0D0018
			public const int Msetlanguage = 2131558424;
			
			// aapt resource value: 0x7F0D0019
			public const int Msetunits = 2131558425;
			
			// aapt resource value: 0x7F0D001A
			public const int msgBluetoothIssue = 2131558426;
			
			// aapt resource value: 0x7F0D001B
			public const int NoDevFound = 2131558427;
			
			// aapt resource value: 0x7F0D001C
			public const int NoInstSel = 2131558428;
			
			// aapt resource value: 0x7F0D001D
			public const int NoSelecte = 2131558429;
			
			// aapt resource value: 0x7F0D001E
			public const int NoSelInstrumnet = 2131558430;
			
			// aapt resource value: 0x7F0D001F
			public const int openDrawer = 2131558431;
			
			// aapt resource value: 0x7F0D0020
			public const int PvMax = 2131558432;
			
			// aapt resource value: 0x7F0D0021
			public const int q = 2131558433;
			
			// aapt resource value: 0x7F0D0022
			public const int quarter = 2131558434;
			
			// aapt resource value: 0x7F0D0023
			public const int saveok = 2131558435;
			
			// aapt resource value: 0x7F0D0024
			public const int Selected = 2131558436;
			
			// aapt resource value: 0x7F0D0025
			public const int Settings = 2131558437;
			
			// aapt resource value: 0x7F0D0026
			public const int sfchart_close_label = 2131558438;
			
			// aapt resource value: 0x7F0D0027
			public const int sfchart_decrease_label = 2131558439;
			
			// aapt resource value: 0x7F0D0028
			public const int sfchart_high_label = 2131558440;
			
			// aapt resource value: 0x7F0D0029
			public const int sfchart_increase_label = 2131558441;
			
			// aapt resource value: 0x7F0D002A
			public const int sfchart_low_label = 2131558442;
			
			// aapt resource value: 0x7F0D002B
			public const int sfchart_maximum_label = 2131558443;
			
			// aapt resource value: 0x7F0D002C
			public const int sfchart_Median_label = 2131558444;
			
			// aapt resource value: 0x7F0D002D
			public const int sfchart_minimum_label = 2131558445;
			
			// aapt resource value: 0x7F0D002E
			public const int sfchart_open_label = 2131558446;
			
			// aapt resource value: 0x7F0D002F
			public const int sfchart_others_label = 2131558447;
			
			// aapt resource value: 0x7F0D0030
			public const int sfchart_Q1_label = 2131558448;
			
			// aapt resource value: 0x7F0D0031
			public const int sfchart_Q3_label = 2131558449;
			
			// aapt resource value: 0x7F0D0032
			public const int sfchart_total_label = 2131558450;
			
			// aapt resource value: 0x7F0D0033
			public const int Spanishlang = 2131558451;
			
			// aapt resource value: 0x7F0D0034
			public const int Test = 2131558452;
			
			// aapt resource value: 0x7F0D0035
			public const int title_activity_main = 2131558453;
			
			// aapt resource value: 0x7F0D0036
			public const int w = 2131558454;
			
			// aapt resource value: 0x7F0D0037
			public const int week = 2131558455;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7F0E0000
			public const int MyTheme = 2131623936;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			// aapt resource value: { 0x7F020010,0x7F020019,0x7F02001A,0x7F020031,0x7F020032,0x7F020033,0x7F020034,0x7F020035,0x7F020036,0x7F020037,0x7F020038,0x7F020039,0x7F02003A,0x7F02008A,0x7F02008B,0x7F02008C,0x7F02008D,0x7F02008E,0x7F02008F,0x7F020090,0x7F020091,0x7F02009B,0x7F02009C,0x7F02009D,0x7F02009E,0x7F02009F,0x7F0200A0,0x7F0200A1,0x7F0200A2,0x7F0200A3,0x7F0200A4,0x7F0200A5,0x7F0200A6,0x7F0200A7,0x7F0200A8,0x7F0200A9,0x7F0200AA,0x7F0200AB,0x7F0200AC }
			public static int[] SfChart = new int[] {
					2130837520,
					2130837529,
					2130837530,
					2130837553,
					2130837554,
					2130837555,
					2130837556,
					2130837557,
					2130837558,
					2130837559,
					2130837560,
					2130837561,
					2130837562,
					2130837642,
					2130837643,
					2130837644,
					2130837645,
					2130837646,
					2130837647,
					2130837648,
					2130837649,
					2130837659,
					2130837660,
					2130837661,
					2130837662,
					2130837663,
					2130837664,
					2130837665,
					2130837666,
					2130837667,
					2130837668,
					2130837669,
					2130837670,
					2130837671,
					2130837672,
					2130837673,
					2130837674,
					2130837675,
					2130837676};
			
			// aapt resource value: 0
			public const int SfChart_colorPalette = 0;
			
			// aapt resource value: 1
			public const int SfChart_enableTrackball = 1;
			
			// aapt resource value: 2
			public const int SfChart_enableZooming = 2;
			
			// aapt resource value: 3
			public const int SfChart_legendDockPosition = 3;
			
			// aapt resource value: 4
			public const int SfChart_legendIconHeight = 4;
			
			// aapt resource value: 5
			public const int SfChart_legendIconWidth = 5;
			
			// aapt resource value: 6
			public const int SfChart_legendItemMarginBottom = 6;
			
			// aapt resource value: 7
			public const int SfChart_legendItemMarginLeft = 7;
			
			// aapt resource value: 8
			public const int SfChart_legendItemMarginRight = 8;
			
			// aapt resource value: 9
			public const int SfChart_legendItemMarginTop = 9;
			
			// aapt resource value: 10
			public const int SfChart_legendOrientation = 10;
			
			// aapt resource value: 11
			public const int SfChart_legendTitleText = 11;
			
			// aapt resource value: 12
			public const int SfChart_legendVisibility = 12;
			
			// aapt resource value: 13
			public const int SfChart_titleBackgroundColor = 13;
			
			// aapt resource value: 14
			public const int SfChart_titleColor = 14;
			
			// aapt resource value: 15
			public const int SfChart_titlePaddingBottom = 15;
			
			// aapt resource value: 16
			public const int SfChart_titlePaddingLeft = 16;
			
			// aapt resource value: 17
			public const int SfChart_titlePaddingRight = 17;
			
			// aapt resource value: 18
			public const int SfChart_titlePaddingTop = 18;
			
			// aapt resource value: 19
			public const int SfChart_titleSize = 19;
			
			// aapt resource value: 20
			public const int SfChart_titleText = 20;
			
			// aapt resource value: 21
			public const int SfChart_xAxis = 21;
			
			// aapt resource value: 22
			public const int SfChart_xAxisLineColor = 22;
			
			// aapt resource value: 23
			public const int SfChart_xAxisLineWidth = 23;
			
			// aapt resource value: 24
			public const int SfChart_xAxisMajorGridLineColor = 24;
			
			// aapt resource value: 25
			public const int SfChart_xAxisMajorGridLineWidth = 25;
			
			// aapt resource value: 26
			public const int SfChart_xAxisTitleBackgroundColor = 26;
			
			// aapt resource value: 27
			public const int SfChart_xAxisTitleSize = 27;
			
			// aapt resource value: 28
			public const int SfChart_xAxisTitleText = 28;
			
			// aapt resource value: 29
			public const int SfChart_xAxisTitleTextColor = 29;
			
			// aapt resource value: 30
			public const int SfChart_yAxis = 30;
			
			// aapt resource value: 31
			public const int SfChart_yAxisLineColor = 31;
			
			// aapt resource value: 32
			public const int SfChart_yAxisLineWidth = 32;
			
			// aapt resource value: 33
			public const int SfChart_yAxisMajorGridLineColor = 33;
			
			// aapt resource value: 34
			public const int SfChart_yAxisMajorGridLineWidth = 34;
			
			// aapt resource value: 35
			public const int SfChart_yAxisTitleBackgroundColor = 35;
			
			// aapt resource value: 36
			public const int SfChart_yAxisTitleSize = 36;
			
			// aapt resource value: 37
			public const int SfChart_yAxisTitleText = 37;
			
			// aapt resource value: 38
			public const int SfChart_yAxisTitleTextColor = 38;
			
			// aapt resource value: { 0x7F020000,0x7F020001,0x7F020002,0x7F020003,0x7F020004,0x7F020005,0x7F020007,0x7F020008,0x7F020009,0x7F02000A,0x7F02000B,0x7F02000C,0x7F02000D,0x7F02000E,0x7F020011,0x7F020015,0x7F020016,0x7F02001C,0x7F02001D,0x7F02001E,0x7F02001F,0x7F020020,0x7F020021,0x7F020022,0x7F020023,0x7F02003B,0x7F02003C,0x7F020053,0x7F020073,0x7F020081,0x7F020082,0x7F020084,0x7F020088,0x7F020089,0x7F020096 }
			public static int[] SfDataGrid = new int[] {
					2130837504,
					2130837505,
					2130837506,
					2130837507,
					2130837508,
					2130837509,
					2130837511,
					2130837512,
					2130837513,
					2130837514,
					2130837515,
					2130837516,
					2130837517,
					2130837518,
					2130837521,
					2130837525,
					2130837526,
					2130837532,
					2130837533,
					2130837534,
					2130837535,
					2130837536,
					2130837537,
					2130837538,
					2130837539,
					2130837563,
					2130837564,
					2130837587,
					2130837619,
					2130837633,
					2130837634,
					2130837636,
					2130837640,
					2130837641,
					2130837654};
			
			// aapt resource value: 0
			public const int SfDataGrid_allowDraggingColumn = 0;
			
			// aapt resource value: 1
			public const int SfDataGrid_allowDraggingRow = 1;
			
			// aapt resource value: 2
			public const int SfDataGrid_allowEditing = 2;
			
			// aapt resource value: 3
			public const int SfDataGrid_allowGroupExpandCollapse = 3;
			
			// aapt resource value: 4
			public const int SfDataGrid_allowLoadMore = 4;
			
			// aapt resource value: 5
			public const int SfDataGrid_allowMultiSorting = 5;
			
			// aapt resource value: 6
			public const int SfDataGrid_allowPullToRefresh = 6;
			
			// aapt resource value: 7
			public const int SfDataGrid_allowResizingColumn = 7;
			
			// aapt resource value: 8
			public const int SfDataGrid_allowSorting = 8;
			
			// aapt resource value: 9
			public const int SfDataGrid_allowSwiping = 9;
			
			// aapt resource value: 10
			public const int SfDataGrid_allowTriStateSorting = 10;
			
			// aapt resource value: 11
			public const int SfDataGrid_alternationCount = 11;
			
			// aapt resource value: 12
			public const int SfDataGrid_autoExpandGroups = 12;
			
			// aapt resource value: 13
			public const int SfDataGrid_autoGenerateColumns = 13;
			
			// aapt resource value: 14
			public const int SfDataGrid_columnSizer = 14;
			
			// aapt resource value: 15
			public const int SfDataGrid_editorSelectionBehavior = 15;
			
			// aapt resource value: 16
			public const int SfDataGrid_editTapAction = 16;
			
			// aapt resource value: 17
			public const int SfDataGrid_frozenColumnsCount = 17;
			
			// aapt resource value: 18
			public const int SfDataGrid_frozenRowsCount = 18;
			
			// aapt resource value: 19
			public const int SfDataGrid_gridRowHeight = 19;
			
			// aapt resource value: 20
			public const int SfDataGrid_gridSelectionMode = 20;
			
			// aapt resource value: 21
			public const int SfDataGrid_groupingMode = 21;
			
			// aapt resource value: 22
			public const int SfDataGrid_headerRowHeight = 22;
			
			// aapt resource value: 23
			public const int SfDataGrid_indentColumnWidth = 23;
			
			// aapt resource value: 24
			public const int SfDataGrid_isBusy = 24;
			
			// aapt resource value: 25
			public const int SfDataGrid_loadMorePosition = 25;
			
			// aapt resource value: 26
			public const int SfDataGrid_loadMoreText = 26;
			
			// aapt resource value: 27
			public const int SfDataGrid_maxSwipeOffset = 27;
			
			// aapt resource value: 28
			public const int SfDataGrid_resizingMode = 28;
			
			// aapt resource value: 29
			public const int SfDataGrid_rowHeaderWidth = 29;
			
			// aapt resource value: 30
			public const int SfDataGrid_scrollingMode = 30;
			
			// aapt resource value: 31
			public const int SfDataGrid_selectedIndex = 31;
			
			// aapt resource value: 32
			public const int SfDataGrid_showRowHeader = 32;
			
			// aapt resource value: 33
			public const int SfDataGrid_sortTapAction = 33;
			
			// aapt resource value: 34
			public const int SfDataGrid_verticalOverScrollMode = 34;
			
			// aapt resource value: { 0x7F02006A,0x7F02006B,0x7F02006D,0x7F02006F,0x7F020070,0x7F020085,0x7F020094 }
			public static int[] SfDataPager = new int[] {
					2130837610,
					2130837611,
					2130837613,
					2130837615,
					2130837616,
					2130837637,
					2130837652};
			
			// aapt resource value: 0
			public const int SfDataPager_numericButtonBackground = 0;
			
			// aapt resource value: 1
			public const int SfDataPager_numericButtonCount = 1;
			
			// aapt resource value: 2
			public const int SfDataPager_orientation = 2;
			
			// aapt resource value: 3
			public const int SfDataPager_pageCount = 3;
			
			// aapt resource value: 4
			public const int SfDataPager_pageSize = 4;
			
			// aapt resource value: 5
			public const int SfDataPager_selectionForeground = 5;
			
			// aapt resource value: 6
			public const int SfDataPager_useOnDemandPaging = 6;
			
			// aapt resource value: { 0x7F020013,0x7F020014,0x7F020018,0x7F020024,0x7F020025,0x7F020026,0x7F020027,0x7F020028,0x7F020029,0x7F02002A,0x7F02002B,0x7F02002C,0x7F02002D,0x7F02002E,0x7F02002F,0x7F020030,0x7F02003D,0x7F02003E,0x7F02003F,0x7F020040,0x7F020041,0x7F020042,0x7F020043,0x7F020044,0x7F020045,0x7F020046,0x7F020047,0x7F020048,0x7F020049,0x7F02004A,0x7F02004B,0x7F02004C,0x7F02004D,0x7F02004E,0x7F02004F,0x7F020050,0x7F020052,0x7F020054,0x7F020055,0x7F020056,0x7F020057,0x7F020058,0x7F020059,0x7F02005A,0x7F02005B,0x7F02005C,0x7F02005D,0x7F02005E,0x7F02005F,0x7F020060,0x7F020061,0x7F020062,0x7F020063,0x7F020064,0x7F020065,0x7F020066,0x7F020067,0x7F020068,0x7F02006E,0x7F020074,0x7F020075,0x7F020076,0x7F020077,0x7F020078,0x7F020079,0x7F02007A,0x7F02007B,0x7F02007C,0x7F02007D,0x7F02007E,0x7F02007F,0x7F020080,0x7F020086,0x7F020087,0x7F020092,0x7F020093,0x7F020097,0x7F020098 }
			public static int[] SfDateTimeRangeNavigator = new int[] {
					2130837523,
					2130837524,
					2130837528,
					2130837540,
					2130837541,
					2130837542,
					2130837543,
					2130837544,
					2130837545,
					2130837546,
					2130837547,
					2130837548,
					2130837549,
					2130837550,
					2130837551,
					2130837552,
					2130837565,
					2130837566,
					2130837567,
					2130837568,
					2130837569,
					2130837570,
					2130837571,
					2130837572,
					2130837573,
					2130837574,
					2130837575,
					2130837576,
					2130837577,
					2130837578,
					2130837579,
					2130837580,
					2130837581,
					2130837582,
					2130837583,
					2130837584,
					2130837586,
					2130837588,
					2130837589,
					2130837590,
					2130837591,
					2130837592,
					2130837593,
					2130837594,
					2130837595,
					2130837596,
					2130837597,
					2130837598,
					2130837599,
					2130837600,
					2130837601,
					2130837602,
					2130837603,
					2130837604,
					2130837605,
					2130837606,
					2130837607,
					2130837608,
					2130837614,
					2130837620,
					2130837621,
					2130837622,
					2130837623,
					2130837624,
					2130837625,
					2130837626,
					2130837627,
					2130837628,
					2130837629,
					2130837630,
					2130837631,
					2130837632,
					2130837638,
					2130837639,
					2130837650,
					2130837651,
					2130837655,
					2130837656};
			
			// aapt resource value: 0
			public const int SfDateTimeRangeNavigator_deferredUpdateDelay = 0;
			
			// aapt resource value: 1
			public const int SfDateTimeRangeNavigator_deferredUpdateEnabled = 1;
			
			// aapt resource value: 2
			public const int SfDateTimeRangeNavigator_enableTooltip = 2;
			
			// aapt resource value: 3
			public const int SfDateTimeRangeNavigator_leftThumbBackground = 3;
			
			// aapt resource value: 4
			public const int SfDateTimeRangeNavigator_leftThumbHeight = 4;
			
			// aapt resource value: 5
			public const int SfDateTimeRangeNavigator_leftThumbLineColor = 5;
			
			// aapt resource value: 6
			public const int SfDateTimeRangeNavigator_leftThumbLineWidth = 6;
			
			// aapt resource value: 7
			public const int SfDateTimeRangeNavigator_leftThumbStroke = 7;
			
			// aapt resource value: 8
			public const int SfDateTimeRangeNavigator_leftThumbStrokeWidth = 8;
			
			// aapt resource value: 9
			public const int SfDateTimeRangeNavigator_leftThumbWidth = 9;
			
			// aapt resource value: 10
			public const int SfDateTimeRangeNavigator_leftTooltipBackgroundColor = 10;
			
			// aapt resource value: 11
			public const int SfDateTimeRangeNavigator_leftTooltipMargin = 11;
			
			// aapt resource value: 12
			public const int SfDateTimeRangeNavigator_leftTooltipStrokeColor = 12;
			
			// aapt resource value: 13
			public const int SfDateTimeRangeNavigator_leftTooltipStrokeWidth = 13;
			
			// aapt resource value: 14
			public const int SfDateTimeRangeNavigator_leftTooltipTextColor = 14;
			
			// aapt resource value: 15
			public const int SfDateTimeRangeNavigator_leftTooltipTextSize = 15;
			
			// aapt resource value: 16
			public const int SfDateTimeRangeNavigator_majorScaleGridLineColor = 16;
			
			// aapt resource value: 17
			public const int SfDateTimeRangeNavigator_majorScaleGridLineWidth = 17;
			
			// aapt resource value: 18
			public const int SfDateTimeRangeNavigator_majorScaleLabelAlignment = 18;
			
			// aapt resource value: 19
			public const int SfDateTimeRangeNavigator_majorScaleLabelBackground = 19;
			
			// aapt resource value: 20
			public const int SfDateTimeRangeNavigator_majorScaleLabelFormat = 20;
			
			// aapt resource value: 21
			public const int SfDateTimeRangeNavigator_majorScaleLabelMargin = 21;
			
			// aapt resource value: 22
			public const int SfDateTimeRangeNavigator_majorScaleLabelStroke = 22;
			
			// aapt resource value: 23
			public const int SfDateTimeRangeNavigator_majorScaleLabelStrokeWidth = 23;
			
			// aapt resource value: 24
			public const int SfDateTimeRangeNavigator_majorScaleLabelTextColor = 24;
			
			// aapt resource value: 25
			public const int SfDateTimeRangeNavigator_majorScaleLabelTextSize = 25;
			
			// aapt resource value: 26
			public const int SfDateTimeRangeNavigator_majorScalePosition = 26;
			
			// aapt resource value: 27
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelBackground = 27;
			
			// aapt resource value: 28
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelMargin = 28;
			
			// aapt resource value: 29
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelStroke = 29;
			
			// aapt resource value: 30
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelStrokeWidth = 30;
			
			// aapt resource value: 31
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelTextColor = 31;
			
			// aapt resource value: 32
			public const int SfDateTimeRangeNavigator_majorScaleSelectedLabelTextSize = 32;
			
			// aapt resource value: 33
			public const int SfDateTimeRangeNavigator_majorScaleTickColor = 33;
			
			// aapt resource value: 34
			public const int SfDateTimeRangeNavigator_majorScaleTickWidth = 34;
			
			// aapt resource value: 35
			public const int SfDateTimeRangeNavigator_majorScaleVisibility = 35;
			
			// aapt resource value: 36
			public const int SfDateTimeRangeNavigator_maximumValue = 36;
			
			// aapt resource value: 37
			public const int SfDateTimeRangeNavigator_minimumValue = 37;
			
			// aapt resource value: 38
			public const int SfDateTimeRangeNavigator_minorScaleGridLineColor = 38;
			
			// aapt resource value: 39
			public const int SfDateTimeRangeNavigator_minorScaleGridLineWidth = 39;
			
			// aapt resource value: 40
			public const int SfDateTimeRangeNavigator_minorScaleLabelAlignment = 40;
			
			// aapt resource value: 41
			public const int SfDateTimeRangeNavigator_minorScaleLabelBackground = 41;
			
			// aapt resource value: 42
			public const int SfDateTimeRangeNavigator_minorScaleLabelFormat = 42;
			
			// aapt resource value: 43
			public const int SfDateTimeRangeNavigator_minorScaleLabelMargin = 43;
			
			// aapt resource value: 44
			public const int SfDateTimeRangeNavigator_minorScaleLabelStroke = 44;
			
			// aapt resource value: 45
			public const int SfDateTimeRangeNavigator_minorScaleLabelStrokeWidth = 45;
			
			// aapt resource value: 46
			public const int SfDateTimeRangeNavigator_minorScaleLabelTextColor = 46;
			
			// aapt resource value: 47
			public const int SfDateTimeRangeNavigator_minorScaleLabelTextSize = 47;
			
			// aapt resource value: 48
			public const int SfDateTimeRangeNavigator_minorScalePosition = 48;
			
			// aapt resource value: 49
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelBackground = 49;
			
			// aapt resource value: 50
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelMargin = 50;
			
			// aapt resource value: 51
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelStroke = 51;
			
			// aapt resource value: 52
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelStrokeWidth = 52;
			
			// aapt resource value: 53
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelTextColor = 53;
			
			// aapt resource value: 54
			public const int SfDateTimeRangeNavigator_minorScaleSelectedLabelTextSize = 54;
			
			// aapt resource value: 55
			public const int SfDateTimeRangeNavigator_minorScaleTickColor = 55;
			
			// aapt resource value: 56
			public const int SfDateTimeRangeNavigator_minorScaleTickWidth = 56;
			
			// aapt resource value: 57
			public const int SfDateTimeRangeNavigator_minorScaleVisibility = 57;
			
			// aapt resource value: 58
			public const int SfDateTimeRangeNavigator_overlayColor = 58;
			
			// aapt resource value: 59
			public const int SfDateTimeRangeNavigator_rightThumbBackground = 59;
			
			// aapt resource value: 60
			public const int SfDateTimeRangeNavigator_rightThumbHeight = 60;
			
			// aapt resource value: 61
			public const int SfDateTimeRangeNavigator_rightThumbLineColor = 61;
			
			// aapt resource value: 62
			public const int SfDateTimeRangeNavigator_rightThumbLineWidth = 62;
			
			// aapt resource value: 63
			public const int SfDateTimeRangeNavigator_rightThumbStroke = 63;
			
			// aapt resource value: 64
			public const int SfDateTimeRangeNavigator_rightThumbStrokeWidth = 64;
			
			// aapt resource value: 65
			public const int SfDateTimeRangeNavigator_rightThumbWidth = 65;
			
			// aapt resource value: 66
			public const int SfDateTimeRangeNavigator_rightTooltipBackground = 66;
			
			// aapt resource value: 67
			public const int SfDateTimeRangeNavigator_rightTooltipMargin = 67;
			
			// aapt resource value: 68
			public const int SfDateTimeRangeNavigator_rightTooltipStroke = 68;
			
			// aapt resource value: 69
			public const int SfDateTimeRangeNavigator_rightTooltipStrokeWidth = 69;
			
			// aapt resource value: 70
			public const int SfDateTimeRangeNavigator_rightTooltipTextColor = 70;
			
			// aapt resource value: 71
			public const int SfDateTimeRangeNavigator_rightTooltipTextSize = 71;
			
			// aapt resource value: 72
			public const int SfDateTimeRangeNavigator_showMajorGridLines = 72;
			
			// aapt resource value: 73
			public const int SfDateTimeRangeNavigator_showMinorGridLines = 73;
			
			// aapt resource value: 74
			public const int SfDateTimeRangeNavigator_tooltipDisplayMode = 74;
			
			// aapt resource value: 75
			public const int SfDateTimeRangeNavigator_tooltipFormat = 75;
			
			// aapt resource value: 76
			public const int SfDateTimeRangeNavigator_viewRangeEnd = 76;
			
			// aapt resource value: 77
			public const int SfDateTimeRangeNavigator_viewRangeStart = 77;
			
			// aapt resource value: { 0x7F020006,0x7F02000F,0x7F020012,0x7F020017,0x7F02001B,0x7F020051,0x7F020069,0x7F02006C,0x7F020071,0x7F020072,0x7F020083,0x7F020095,0x7F020099,0x7F02009A }
			public static int[] SfNumericTextBox = new int[] {
					2130837510,
					2130837519,
					2130837522,
					2130837527,
					2130837531,
					2130837585,
					2130837609,
					2130837612,
					2130837617,
					2130837618,
					2130837635,
					2130837653,
					2130837657,
					2130837658};
			
			// aapt resource value: 0
			public const int SfNumericTextBox_allowNull = 0;
			
			// aapt resource value: 1
			public const int SfNumericTextBox_borderColor = 1;
			
			// aapt resource value: 2
			public const int SfNumericTextBox_culture = 2;
			
			// aapt resource value: 3
			public const int SfNumericTextBox_enableGroupSeparator = 3;
			
			// aapt resource value: 4
			public const int SfNumericTextBox_fontSize = 4;
			
			// aapt resource value: 5
			public const int SfNumericTextBox_maximumDecimalDigits = 5;
			
			// aapt resource value: 6
			public const int SfNumericTextBox_numberFormat = 6;
			
			// aapt resource value: 7
			public const int SfNumericTextBox_numericTextBoxValue = 7;
			
			// aapt resource value: 8
			public const int SfNumericTextBox_parsingMode = 8;
			
			// aapt resource value: 9
			public const int SfNumericTextBox_percentDisplayMode = 9;
			
			// aapt resource value: 10
			public const int SfNumericTextBox_selectAllOnFocus = 10;
			
			// aapt resource value: 11
			public const int SfNumericTextBox_valueChangeMode = 11;
			
			// aapt resource value: 12
			public const int SfNumericTextBox_watermark = 12;
			
			// aapt resource value: 13
			public const int SfNumericTextBox_watermarkColor = 13;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
