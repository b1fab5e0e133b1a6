#pragma warning disable 1591

namespace Callera.Droid
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues()
        {
            global::Acr.MvvmCross.Plugins.DeviceInfo.Droid.Resource.String.ApplicationName = global::Callera.Droid.Resource.String.ApplicationName;
            global::Acr.MvvmCross.Plugins.DeviceInfo.Droid.Resource.String.Hello = global::Callera.Droid.Resource.String.Hello;
            global::Acr.MvvmCross.Plugins.Settings.Droid.Resource.String.ApplicationName = global::Callera.Droid.Resource.String.ApplicationName;
            global::Acr.MvvmCross.Plugins.Settings.Droid.Resource.String.Hello = global::Callera.Droid.Resource.String.Hello;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahBarColor = global::Callera.Droid.Resource.Attribute.ahBarColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahBarLength = global::Callera.Droid.Resource.Attribute.ahBarLength;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahBarWidth = global::Callera.Droid.Resource.Attribute.ahBarWidth;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahCircleColor = global::Callera.Droid.Resource.Attribute.ahCircleColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahDelayMillis = global::Callera.Droid.Resource.Attribute.ahDelayMillis;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahRadius = global::Callera.Droid.Resource.Attribute.ahRadius;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahRimColor = global::Callera.Droid.Resource.Attribute.ahRimColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahRimWidth = global::Callera.Droid.Resource.Attribute.ahRimWidth;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahSpinSpeed = global::Callera.Droid.Resource.Attribute.ahSpinSpeed;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahText = global::Callera.Droid.Resource.Attribute.ahText;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahTextColor = global::Callera.Droid.Resource.Attribute.ahTextColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Attribute.ahTextSize = global::Callera.Droid.Resource.Attribute.ahTextSize;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Drawable.ic_errorstatus = global::Callera.Droid.Resource.Drawable.ic_errorstatus;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Drawable.ic_successstatus = global::Callera.Droid.Resource.Drawable.ic_successstatus;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Drawable.roundedbg = global::Callera.Droid.Resource.Drawable.roundedbg;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Drawable.roundedbgdark = global::Callera.Droid.Resource.Drawable.roundedbgdark;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Id.loadingImage = global::Callera.Droid.Resource.Id.loadingImage;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Id.loadingProgressBar = global::Callera.Droid.Resource.Id.loadingProgressBar;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Id.loadingProgressWheel = global::Callera.Droid.Resource.Id.loadingProgressWheel;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Id.textViewStatus = global::Callera.Droid.Resource.Id.textViewStatus;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Layout.loading = global::Callera.Droid.Resource.Layout.loading;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Layout.loadingimage = global::Callera.Droid.Resource.Layout.loadingimage;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Layout.loadingprogress = global::Callera.Droid.Resource.Layout.loadingprogress;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.String.ApplicationName = global::Callera.Droid.Resource.String.ApplicationName;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.String.Hello = global::Callera.Droid.Resource.String.Hello;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.String.library_name = global::Callera.Droid.Resource.String.library_name;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel = global::Callera.Droid.Resource.Styleable.ProgressWheel;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahBarColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahBarLength = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarLength;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahBarWidth = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarWidth;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahCircleColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahCircleColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahDelayMillis = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahDelayMillis;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahRadius = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRadius;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahRimColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRimColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahRimWidth = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRimWidth;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahSpinSpeed = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahSpinSpeed;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahText = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahText;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahTextColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahTextColor;
            global::Acr.MvvmCross.Plugins.UserDialogs.Droid.Resource.Styleable.ProgressWheel_ahTextSize = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahTextSize;
            global::AndroidHUD.Resource.Attribute.ahBarColor = global::Callera.Droid.Resource.Attribute.ahBarColor;
            global::AndroidHUD.Resource.Attribute.ahBarLength = global::Callera.Droid.Resource.Attribute.ahBarLength;
            global::AndroidHUD.Resource.Attribute.ahBarWidth = global::Callera.Droid.Resource.Attribute.ahBarWidth;
            global::AndroidHUD.Resource.Attribute.ahCircleColor = global::Callera.Droid.Resource.Attribute.ahCircleColor;
            global::AndroidHUD.Resource.Attribute.ahDelayMillis = global::Callera.Droid.Resource.Attribute.ahDelayMillis;
            global::AndroidHUD.Resource.Attribute.ahRadius = global::Callera.Droid.Resource.Attribute.ahRadius;
            global::AndroidHUD.Resource.Attribute.ahRimColor = global::Callera.Droid.Resource.Attribute.ahRimColor;
            global::AndroidHUD.Resource.Attribute.ahRimWidth = global::Callera.Droid.Resource.Attribute.ahRimWidth;
            global::AndroidHUD.Resource.Attribute.ahSpinSpeed = global::Callera.Droid.Resource.Attribute.ahSpinSpeed;
            global::AndroidHUD.Resource.Attribute.ahText = global::Callera.Droid.Resource.Attribute.ahText;
            global::AndroidHUD.Resource.Attribute.ahTextColor = global::Callera.Droid.Resource.Attribute.ahTextColor;
            global::AndroidHUD.Resource.Attribute.ahTextSize = global::Callera.Droid.Resource.Attribute.ahTextSize;
            global::AndroidHUD.Resource.Drawable.ic_errorstatus = global::Callera.Droid.Resource.Drawable.ic_errorstatus;
            global::AndroidHUD.Resource.Drawable.ic_successstatus = global::Callera.Droid.Resource.Drawable.ic_successstatus;
            global::AndroidHUD.Resource.Drawable.roundedbg = global::Callera.Droid.Resource.Drawable.roundedbg;
            global::AndroidHUD.Resource.Drawable.roundedbgdark = global::Callera.Droid.Resource.Drawable.roundedbgdark;
            global::AndroidHUD.Resource.Id.loadingImage = global::Callera.Droid.Resource.Id.loadingImage;
            global::AndroidHUD.Resource.Id.loadingProgressBar = global::Callera.Droid.Resource.Id.loadingProgressBar;
            global::AndroidHUD.Resource.Id.loadingProgressWheel = global::Callera.Droid.Resource.Id.loadingProgressWheel;
            global::AndroidHUD.Resource.Id.textViewStatus = global::Callera.Droid.Resource.Id.textViewStatus;
            global::AndroidHUD.Resource.Layout.loading = global::Callera.Droid.Resource.Layout.loading;
            global::AndroidHUD.Resource.Layout.loadingimage = global::Callera.Droid.Resource.Layout.loadingimage;
            global::AndroidHUD.Resource.Layout.loadingprogress = global::Callera.Droid.Resource.Layout.loadingprogress;
            global::AndroidHUD.Resource.String.library_name = global::Callera.Droid.Resource.String.library_name;
            global::AndroidHUD.Resource.Styleable.ProgressWheel = global::Callera.Droid.Resource.Styleable.ProgressWheel;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarColor;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarLength = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarLength;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahBarWidth = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahBarWidth;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahCircleColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahCircleColor;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahDelayMillis = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahDelayMillis;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRadius = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRadius;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRimColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRimColor;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahRimWidth = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahRimWidth;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahSpinSpeed = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahSpinSpeed;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahText = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahText;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahTextColor = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahTextColor;
            global::AndroidHUD.Resource.Styleable.ProgressWheel_ahTextSize = global::Callera.Droid.Resource.Styleable.ProgressWheel_ahTextSize;
            global::Beezy.MvvmCross.Plugins.SecureStorage.Droid.Resource.String.ApplicationName = global::Callera.Droid.Resource.String.ApplicationName;
            global::Beezy.MvvmCross.Plugins.SecureStorage.Droid.Resource.String.Hello = global::Callera.Droid.Resource.String.Hello;
            global::Cirrious.MvvmCross.Plugins.Network.Droid.Resource.String.ApplicationName = global::Callera.Droid.Resource.String.ApplicationName;
            global::Cirrious.MvvmCross.Plugins.Network.Droid.Resource.String.Hello = global::Callera.Droid.Resource.String.Hello;
            global::ZXing.Mobile.Resource.Id.contentFrame = global::Callera.Droid.Resource.Id.contentFrame;
            global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::Callera.Droid.Resource.Layout.zxingscanneractivitylayout;
            global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::Callera.Droid.Resource.Layout.zxingscannerfragmentlayout;
        }

        public class Attribute
        {
            // aapt resource value: 0x7f01000c
            public const int MvxBind = 2130771980;

            // aapt resource value: 0x7f010010
            public const int MvxDropDownItemTemplate = 2130771984;

            // aapt resource value: 0x7f01000f
            public const int MvxItemTemplate = 2130771983;

            // aapt resource value: 0x7f01000d
            public const int MvxLang = 2130771981;

            // aapt resource value: 0x7f010011
            public const int MvxSource = 2130771985;

            // aapt resource value: 0x7f01000e
            public const int MvxTemplate = 2130771982;

            // aapt resource value: 0x7f010003
            public const int ahBarColor = 2130771971;

            // aapt resource value: 0x7f01000b
            public const int ahBarLength = 2130771979;

            // aapt resource value: 0x7f01000a
            public const int ahBarWidth = 2130771978;

            // aapt resource value: 0x7f010008
            public const int ahCircleColor = 2130771976;

            // aapt resource value: 0x7f010007
            public const int ahDelayMillis = 2130771975;

            // aapt resource value: 0x7f010009
            public const int ahRadius = 2130771977;

            // aapt resource value: 0x7f010004
            public const int ahRimColor = 2130771972;

            // aapt resource value: 0x7f010005
            public const int ahRimWidth = 2130771973;

            // aapt resource value: 0x7f010006
            public const int ahSpinSpeed = 2130771974;

            // aapt resource value: 0x7f010000
            public const int ahText = 2130771968;

            // aapt resource value: 0x7f010001
            public const int ahTextColor = 2130771969;

            // aapt resource value: 0x7f010002
            public const int ahTextSize = 2130771970;

            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }
        }

        public class Color
        {
            // aapt resource value: 0x7f05003f
            public const int AliceBlue = 2131034175;

            // aapt resource value: 0x7f050040
            public const int AntiqueWhite = 2131034176;

            // aapt resource value: 0x7f050041
            public const int Aquamarine = 2131034177;

            // aapt resource value: 0x7f05003e
            public const int Azure = 2131034174;

            // aapt resource value: 0x7f050042
            public const int Beige = 2131034178;

            // aapt resource value: 0x7f050047
            public const int Bisque = 2131034183;

            // aapt resource value: 0x7f050048
            public const int BlanchedAlmond = 2131034184;

            // aapt resource value: 0x7f050044
            public const int Brown = 2131034180;

            // aapt resource value: 0x7f050043
            public const int BurlyWood = 2131034179;

            // aapt resource value: 0x7f05004e
            public const int CadetBlue = 2131034190;

            // aapt resource value: 0x7f05004f
            public const int Chartreuse = 2131034191;

            // aapt resource value: 0x7f05004b
            public const int Chocolate = 2131034187;

            // aapt resource value: 0x7f05004a
            public const int Coral = 2131034186;

            // aapt resource value: 0x7f05004d
            public const int CornflowerBlue = 2131034189;

            // aapt resource value: 0x7f050049
            public const int Cornsilk = 2131034185;

            // aapt resource value: 0x7f05004c
            public const int Crimson = 2131034188;

            // aapt resource value: 0x7f05001b
            public const int DarkBlue = 2131034139;

            // aapt resource value: 0x7f050018
            public const int DarkCyan = 2131034136;

            // aapt resource value: 0x7f050026
            public const int DarkGoldenrod = 2131034150;

            // aapt resource value: 0x7f050025
            public const int DarkGray = 2131034149;

            // aapt resource value: 0x7f050019
            public const int DarkGreen = 2131034137;

            // aapt resource value: 0x7f050027
            public const int DarkKhaki = 2131034151;

            // aapt resource value: 0x7f05001f
            public const int DarkMagenta = 2131034143;

            // aapt resource value: 0x7f050021
            public const int DarkOliveGreen = 2131034145;

            // aapt resource value: 0x7f05001c
            public const int DarkOrange = 2131034140;

            // aapt resource value: 0x7f05001d
            public const int DarkOrchid = 2131034141;

            // aapt resource value: 0x7f050020
            public const int DarkRed = 2131034144;

            // aapt resource value: 0x7f05001a
            public const int DarkSalmon = 2131034138;

            // aapt resource value: 0x7f050024
            public const int DarkSeaGreen = 2131034148;

            // aapt resource value: 0x7f050023
            public const int DarkSlateBlue = 2131034147;

            // aapt resource value: 0x7f050022
            public const int DarkSlateGray = 2131034146;

            // aapt resource value: 0x7f050017
            public const int DarkTurquoise = 2131034135;

            // aapt resource value: 0x7f05001e
            public const int DarkViolet = 2131034142;

            // aapt resource value: 0x7f050050
            public const int DeepPink = 2131034192;

            // aapt resource value: 0x7f050052
            public const int DimGray = 2131034194;

            // aapt resource value: 0x7f050053
            public const int DodgerBlue = 2131034195;

            // aapt resource value: 0x7f050057
            public const int FireBrick = 2131034199;

            // aapt resource value: 0x7f050056
            public const int FloralWhite = 2131034198;

            // aapt resource value: 0x7f050055
            public const int ForestGreen = 2131034197;

            // aapt resource value: 0x7f050058
            public const int Fuchsia = 2131034200;

            // aapt resource value: 0x7f05005d
            public const int Gainsboro = 2131034205;

            // aapt resource value: 0x7f05005e
            public const int GhostWhite = 2131034206;

            // aapt resource value: 0x7f050059
            public const int Gold = 2131034201;

            // aapt resource value: 0x7f05005c
            public const int Goldenrod = 2131034204;

            // aapt resource value: 0x7f05005a
            public const int GreenYellow = 2131034202;

            // aapt resource value: 0x7f05005f
            public const int Honeydew = 2131034207;

            // aapt resource value: 0x7f050060
            public const int HotPink = 2131034208;

            // aapt resource value: 0x7f050063
            public const int IndianRed = 2131034211;

            // aapt resource value: 0x7f050061
            public const int Indigo = 2131034209;

            // aapt resource value: 0x7f050062
            public const int Ivory = 2131034210;

            // aapt resource value: 0x7f050064
            public const int Khaki = 2131034212;

            // aapt resource value: 0x7f05006a
            public const int Lavender = 2131034218;

            // aapt resource value: 0x7f050067
            public const int LavenderBlush = 2131034215;

            // aapt resource value: 0x7f050066
            public const int LawnGreen = 2131034214;

            // aapt resource value: 0x7f050069
            public const int LemonChiffon = 2131034217;

            // aapt resource value: 0x7f05002a
            public const int LightBlue = 2131034154;

            // aapt resource value: 0x7f05002e
            public const int LightCoral = 2131034158;

            // aapt resource value: 0x7f05002d
            public const int LightCyan = 2131034157;

            // aapt resource value: 0x7f050034
            public const int LightGoldenrodYellow = 2131034164;

            // aapt resource value: 0x7f050032
            public const int LightGreen = 2131034162;

            // aapt resource value: 0x7f05002b
            public const int LightPink = 2131034155;

            // aapt resource value: 0x7f05002c
            public const int LightSalmon = 2131034156;

            // aapt resource value: 0x7f050030
            public const int LightSeaGreen = 2131034160;

            // aapt resource value: 0x7f05002f
            public const int LightSkyBlue = 2131034159;

            // aapt resource value: 0x7f050031
            public const int LightSlateGray = 2131034161;

            // aapt resource value: 0x7f050033
            public const int LightYellow = 2131034163;

            // aapt resource value: 0x7f05006b
            public const int LimeGreen = 2131034219;

            // aapt resource value: 0x7f050068
            public const int Linen = 2131034216;

            // aapt resource value: 0x7f050070
            public const int Magenta = 2131034224;

            // aapt resource value: 0x7f05006e
            public const int Maroon = 2131034222;

            // aapt resource value: 0x7f050036
            public const int MediumAquamarine = 2131034166;

            // aapt resource value: 0x7f05003a
            public const int MediumBlue = 2131034170;

            // aapt resource value: 0x7f050038
            public const int MediumOrchid = 2131034168;

            // aapt resource value: 0x7f050039
            public const int MediumPurple = 2131034169;

            // aapt resource value: 0x7f05003c
            public const int MediumSeaGreen = 2131034172;

            // aapt resource value: 0x7f050035
            public const int MediumSlateBlue = 2131034165;

            // aapt resource value: 0x7f05003d
            public const int MediumSpringGreen = 2131034173;

            // aapt resource value: 0x7f05003b
            public const int MediumTurquoise = 2131034171;

            // aapt resource value: 0x7f050037
            public const int MediumVioletRed = 2131034167;

            // aapt resource value: 0x7f050071
            public const int MidnightBlue = 2131034225;

            // aapt resource value: 0x7f05006f
            public const int MintCream = 2131034223;

            // aapt resource value: 0x7f050072
            public const int MistyRose = 2131034226;

            // aapt resource value: 0x7f05006d
            public const int Moccasin = 2131034221;

            // aapt resource value: 0x7f050074
            public const int NavajoWhite = 2131034228;

            // aapt resource value: 0x7f050078
            public const int OldLace = 2131034232;

            // aapt resource value: 0x7f050076
            public const int OliveDrab = 2131034230;

            // aapt resource value: 0x7f050016
            public const int Orange = 2131034134;

            // aapt resource value: 0x7f050077
            public const int OrangeRed = 2131034231;

            // aapt resource value: 0x7f050079
            public const int Orchid = 2131034233;

            // aapt resource value: 0x7f05007d
            public const int PaleGoldenrod = 2131034237;

            // aapt resource value: 0x7f050080
            public const int PaleGreen = 2131034240;

            // aapt resource value: 0x7f050082
            public const int PaleTurquoise = 2131034242;

            // aapt resource value: 0x7f05007e
            public const int PaleVioletRed = 2131034238;

            // aapt resource value: 0x7f050083
            public const int PapayaWhip = 2131034243;

            // aapt resource value: 0x7f05007a
            public const int PeachPuff = 2131034234;

            // aapt resource value: 0x7f05007c
            public const int Peru = 2131034236;

            // aapt resource value: 0x7f05007b
            public const int Pink = 2131034235;

            // aapt resource value: 0x7f05007f
            public const int Plum = 2131034239;

            // aapt resource value: 0x7f050081
            public const int PowderBlue = 2131034241;

            // aapt resource value: 0x7f050085
            public const int RosyBrown = 2131034245;

            // aapt resource value: 0x7f050084
            public const int RoyalBlue = 2131034244;

            // aapt resource value: 0x7f050090
            public const int SaddleBrown = 2131034256;

            // aapt resource value: 0x7f050091
            public const int Salmon = 2131034257;

            // aapt resource value: 0x7f050092
            public const int SandyBrown = 2131034258;

            // aapt resource value: 0x7f05008c
            public const int SeaGreen = 2131034252;

            // aapt resource value: 0x7f050087
            public const int Seashell = 2131034247;

            // aapt resource value: 0x7f050089
            public const int Sienna = 2131034249;

            // aapt resource value: 0x7f05008b
            public const int SkyBlue = 2131034251;

            // aapt resource value: 0x7f05008f
            public const int SlateBlue = 2131034255;

            // aapt resource value: 0x7f05008e
            public const int SlateGray = 2131034254;

            // aapt resource value: 0x7f050088
            public const int Snow = 2131034248;

            // aapt resource value: 0x7f05008a
            public const int SpringGreen = 2131034250;

            // aapt resource value: 0x7f05008d
            public const int SteelBlue = 2131034253;

            // aapt resource value: 0x7f050095
            public const int Tan = 2131034261;

            // aapt resource value: 0x7f050093
            public const int Thistle = 2131034259;

            // aapt resource value: 0x7f050096
            public const int Tomato = 2131034262;

            // aapt resource value: 0x7f050094
            public const int Turquoise = 2131034260;

            // aapt resource value: 0x7f050098
            public const int Violet = 2131034264;

            // aapt resource value: 0x7f05009a
            public const int Wheat = 2131034266;

            // aapt resource value: 0x7f050099
            public const int WhiteSmoke = 2131034265;

            // aapt resource value: 0x7f05009b
            public const int YellowGreen = 2131034267;

            // aapt resource value: 0x7f050004
            public const int android_green = 2131034116;

            // aapt resource value: 0x7f050046
            public const int aqua = 2131034182;

            // aapt resource value: 0x7f050010
            public const int black = 2131034128;

            // aapt resource value: 0x7f050013
            public const int blue = 2131034131;

            // aapt resource value: 0x7f050045
            public const int blueviolet = 2131034181;

            // aapt resource value: 0x7f050051
            public const int deepskyblue = 2131034193;

            // aapt resource value: 0x7f050054
            public const int fuchsia = 2131034196;

            // aapt resource value: 0x7f05005b
            public const int gray = 2131034203;

            // aapt resource value: 0x7f050012
            public const int green = 2131034130;

            // aapt resource value: 0x7f050028
            public const int lightgrey = 2131034152;

            // aapt resource value: 0x7f050029
            public const int lightsteelblue = 2131034153;

            // aapt resource value: 0x7f050065
            public const int lime = 2131034213;

            // aapt resource value: 0x7f05006c
            public const int maroon = 2131034220;

            // aapt resource value: 0x7f050073
            public const int navy = 2131034227;

            // aapt resource value: 0x7f050075
            public const int olive = 2131034229;

            // aapt resource value: 0x7f050002
            public const int callera_darkgrey = 2131034114;

            // aapt resource value: 0x7f050000
            public const int callera_green = 2131034112;

            // aapt resource value: 0x7f050001
            public const int callera_grey = 2131034113;

            // aapt resource value: 0x7f050003
            public const int callera_lightgrey = 2131034115;

            // aapt resource value: 0x7f050097
            public const int purple = 2131034263;

            // aapt resource value: 0x7f050011
            public const int red = 2131034129;

            // aapt resource value: 0x7f050086
            public const int silver = 2131034246;

            // aapt resource value: 0x7f050015
            public const int teal = 2131034133;

            // aapt resource value: 0x7f05000f
            public const int white = 2131034127;

            // aapt resource value: 0x7f05000c
            public const int win8_blue = 2131034124;

            // aapt resource value: 0x7f050009
            public const int win8_brown = 2131034121;

            // aapt resource value: 0x7f05000e
            public const int win8_green = 2131034126;

            // aapt resource value: 0x7f050008
            public const int win8_lime = 2131034120;

            // aapt resource value: 0x7f050005
            public const int win8_magenta = 2131034117;

            // aapt resource value: 0x7f05000b
            public const int win8_orange = 2131034123;

            // aapt resource value: 0x7f05000a
            public const int win8_pink = 2131034122;

            // aapt resource value: 0x7f050006
            public const int win8_purple = 2131034118;

            // aapt resource value: 0x7f05000d
            public const int win8_red = 2131034125;

            // aapt resource value: 0x7f050007
            public const int win8_teal = 2131034119;

            // aapt resource value: 0x7f050014
            public const int yellow = 2131034132;

            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }

        public class Drawable
        {
            // aapt resource value: 0x7f020037
            public const int AddProduct1 = 2130837559;

            // aapt resource value: 0x7f020000
            public const int background = 2130837504;

            // aapt resource value: 0x7f020001
            public const int backspace_button = 2130837505;

            // aapt resource value: 0x7f020002
            public const int badmessagebutton = 2130837506;

            // aapt resource value: 0x7f020003
            public const int badmessagebutton_normal = 2130837507;

            // aapt resource value: 0x7f020004
            public const int badmessagebutton_pressed = 2130837508;

            // aapt resource value: 0x7f020005
            public const int cancel_button = 2130837509;

            // aapt resource value: 0x7f020006
            public const int cancel_normal = 2130837510;

            // aapt resource value: 0x7f020007
            public const int cancel_pressed = 2130837511;

            // aapt resource value: 0x7f020038
            public const int ChangeOrder1 = 2130837560;

            // aapt resource value: 0x7f020008
            public const int checkbox = 2130837512;

            // aapt resource value: 0x7f020009
            public const int edit_icon = 2130837513;

            // aapt resource value: 0x7f02000a
            public const int edittext_invalid = 2130837514;

            // aapt resource value: 0x7f02000b
            public const int edittext_validation = 2130837515;

            // aapt resource value: 0x7f02000c
            public const int gettingstarted = 2130837516;

            // aapt resource value: 0x7f02000d
            public const int goodmessagebutton = 2130837517;

            // aapt resource value: 0x7f02000e
            public const int goodmessagebutton_normal = 2130837518;

            // aapt resource value: 0x7f02000f
            public const int goodmessagebutton_pressed = 2130837519;

            // aapt resource value: 0x7f020010
            public const int grey_button = 2130837520;

            // aapt resource value: 0x7f020011
            public const int ic_action_accept = 2130837521;

            // aapt resource value: 0x7f020012
            public const int ic_action_camera = 2130837522;

            // aapt resource value: 0x7f020013
            public const int ic_action_new = 2130837523;

            // aapt resource value: 0x7f020014
            public const int ic_action_refresh = 2130837524;

            // aapt resource value: 0x7f020015
            public const int ic_action_remove = 2130837525;

            // aapt resource value: 0x7f020016
            public const int ic_backspace = 2130837526;

            // aapt resource value: 0x7f020017
            public const int ic_backspace_pressed = 2130837527;

            // aapt resource value: 0x7f020018
            public const int ic_checkbox_checked = 2130837528;

            // aapt resource value: 0x7f020019
            public const int ic_checkbox_unchecked = 2130837529;

            // aapt resource value: 0x7f02001a
            public const int ic_delete = 2130837530;

            // aapt resource value: 0x7f02001b
            public const int ic_errorstatus = 2130837531;

            // aapt resource value: 0x7f02001c
            public const int ic_friends = 2130837532;

            // aapt resource value: 0x7f02001d
            public const int ic_gallery = 2130837533;

            // aapt resource value: 0x7f02001e
            public const int ic_launcher = 2130837534;

            // aapt resource value: 0x7f02001f
            public const int ic_location = 2130837535;

            // aapt resource value: 0x7f020020
            public const int ic_menu_add = 2130837536;

            // aapt resource value: 0x7f020021
            public const int ic_menu_barcode = 2130837537;

            // aapt resource value: 0x7f020022
            public const int ic_menu_checkout = 2130837538;

            // aapt resource value: 0x7f020023
            public const int ic_menu_logo = 2130837539;

            // aapt resource value: 0x7f020024
            public const int ic_successstatus = 2130837540;

            // aapt resource value: 0x7f020025
            public const int ic_tag = 2130837541;

            // aapt resource value: 0x7f020026
            public const int ic_wishlist_green = 2130837542;

            // aapt resource value: 0x7f020027
            public const int ic_wishlist_grey = 2130837543;

            // aapt resource value: 0x7f020028
            public const int Icon = 2130837544;

            // aapt resource value: 0x7f020039
            public const int Instruct1 = 2130837561;

            // aapt resource value: 0x7f02003a
            public const int Instruct5 = 2130837562;

            // aapt resource value: 0x7f020029
            public const int instruct_splash = 2130837545;

            // aapt resource value: 0x7f02002a
            public const int intro1 = 2130837546;

            // aapt resource value: 0x7f02002b
            public const int intro2 = 2130837547;

            // aapt resource value: 0x7f02002c
            public const int intro3 = 2130837548;

            // aapt resource value: 0x7f02002d
            public const int messagerectangle = 2130837549;

            // aapt resource value: 0x7f02002e
            public const int roundedbg = 2130837550;

            // aapt resource value: 0x7f02002f
            public const int roundedbgdark = 2130837551;

            // aapt resource value: 0x7f020030
            public const int ShoptheHighStreet = 2130837552;

            // aapt resource value: 0x7f020031
            public const int splash = 2130837553;

            // aapt resource value: 0x7f020032
            public const int starcheckbox = 2130837554;

            // aapt resource value: 0x7f020033
            public const int textfield_activated = 2130837555;

            // aapt resource value: 0x7f020034
            public const int textfield_invalid = 2130837556;

            // aapt resource value: 0x7f020035
            public const int textfield_notinfocus = 2130837557;

            // aapt resource value: 0x7f020036
            public const int toodle = 2130837558;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public class Id
        {
            // aapt resource value: 0x7f060021
            public const int BarcodeEditText = 2131099681;

            // aapt resource value: 0x7f060014
            public const int BasketListView = 2131099668;

            // aapt resource value: 0x7f06002e
            public const int DelAddr1edittext = 2131099694;

            // aapt resource value: 0x7f060025
            public const int DelAddr2edittext = 2131099685;

            // aapt resource value: 0x7f060031
            public const int DelAddr3edittext = 2131099697;

            // aapt resource value: 0x7f060020
            public const int DialogTitleTextView = 2131099680;

            // aapt resource value: 0x7f06000a
            public const int Footer = 2131099658;

            // aapt resource value: 0x7f06002f
            public const int FriendListView = 2131099695;

            // aapt resource value: 0x7f060005
            public const int Header = 2131099653;

            // aapt resource value: 0x7f060000
            public const int MvxBindingTagUnique = 2131099648;

            // aapt resource value: 0x7f060019
            public const int NegativeButton = 2131099673;

            // aapt resource value: 0x7f060030
            public const int PaymentCardListView = 2131099696;

            // aapt resource value: 0x7f060017
            public const int PositiveButton = 2131099671;

            // aapt resource value: 0x7f060029
            public const int ProductImage = 2131099689;

            // aapt resource value: 0x7f060009
            public const int SearchListView = 2131099657;

            // aapt resource value: 0x7f060018
            public const int StoreGridView = 2131099672;

            // aapt resource value: 0x7f060011
            public const int SummaryGrid = 2131099665;

            // aapt resource value: 0x7f060016
            public const int TagImage = 2131099670;

            // aapt resource value: 0x7f060046
            public const int action_add_friend = 2131099718;

            // aapt resource value: 0x7f060044
            public const int action_addpaymentcard = 2131099716;

            // aapt resource value: 0x7f060040
            public const int action_addstore = 2131099712;

            // aapt resource value: 0x7f060041
            public const int action_addtowishlist = 2131099713;

            // aapt resource value: 0x7f060039
            public const int action_barcode = 2131099705;

            // aapt resource value: 0x7f060045
            public const int action_buynow = 2131099717;

            // aapt resource value: 0x7f06003b
            public const int action_camera = 2131099707;

            // aapt resource value: 0x7f06003e
            public const int action_clearbasket = 2131099710;

            // aapt resource value: 0x7f060038
            public const int action_confirm = 2131099704;

            // aapt resource value: 0x7f060042
            public const int action_edit = 2131099714;

            // aapt resource value: 0x7f06000b
            public const int action_finish = 2131099659;

            // aapt resource value: 0x7f06003a
            public const int action_loadgallery = 2131099706;

            // aapt resource value: 0x7f060048
            public const int action_login = 2131099720;

            // aapt resource value: 0x7f060047
            public const int action_myaccount = 2131099719;

            // aapt resource value: 0x7f06003f
            public const int action_refresh = 2131099711;

            // aapt resource value: 0x7f060043
            public const int action_removepaymentcard = 2131099715;

            // aapt resource value: 0x7f060007
            public const int action_search = 2131099655;

            // aapt resource value: 0x7f06003c
            public const int action_tag = 2131099708;

            // aapt resource value: 0x7f06003d
            public const int action_wishlist = 2131099709;

            // aapt resource value: 0x7f060049
            public const int btnCancel = 2131099721;

            // aapt resource value: 0x7f06004a
            public const int btnGetStarted = 2131099722;

            // aapt resource value: 0x7f06004b
            public const int btnNext = 2131099723;

            // aapt resource value: 0x7f06004c
            public const int btnSkip = 2131099724;

            // aapt resource value: 0x7f06004d
            public const int btnSubmit = 2131099725;

            // aapt resource value: 0x7f060034
            public const int button1 = 2131099700;

            // aapt resource value: 0x7f060037
            public const int contentFrame = 2131099703;

            // aapt resource value: 0x7f060010
            public const int cvv = 2131099664;

            // aapt resource value: 0x7f060004
            public const int date = 2131099652;

            // aapt resource value: 0x7f06002b
            public const int description = 2131099691;

            // aapt resource value: 0x7f06001e
            public const int emailedittext = 2131099678;

            // aapt resource value: 0x7f060022
            public const int firstnameedittext = 2131099682;

            // aapt resource value: 0x7f060026
            public const int footer = 2131099686;

            // aapt resource value: 0x7f060006
            public const int friend_search = 2131099654;

            // aapt resource value: 0x7f06002c
            public const int header = 2131099692;

            // aapt resource value: 0x7f060002
            public const int image = 2131099650;

            // aapt resource value: 0x7f06000f
            public const int imageView1 = 2131099663;

            // aapt resource value: 0x7f06004e
            public const int imgGettingStarted = 2131099726;

            // aapt resource value: 0x7f060023
            public const int lastnameedittext = 2131099683;

            // aapt resource value: 0x7f06000c
            public const int linearLayout1 = 2131099660;

            // aapt resource value: 0x7f060028
            public const int linearLayout2 = 2131099688;

            // aapt resource value: 0x7f060027
            public const int linearLayout4 = 2131099687;

            // aapt resource value: 0x7f06001c
            public const int loadingImage = 2131099676;

            // aapt resource value: 0x7f06001a
            public const int loadingProgressBar = 2131099674;

            // aapt resource value: 0x7f06001d
            public const int loadingProgressWheel = 2131099677;

            // aapt resource value: 0x7f06004f
            public const int menu_camera_www = 2131099727;

            // aapt resource value: 0x7f060050
            public const int menu_gallery_www = 2131099728;

            // aapt resource value: 0x7f060051
            public const int menu_item_add_www = 2131099729;

            // aapt resource value: 0x7f060052
            public const int menu_item_changestore_www = 2131099730;

            // aapt resource value: 0x7f060053
            public const int menu_item_checkout_www = 2131099731;

            // aapt resource value: 0x7f060054
            public const int menu_item_clearbasket_www = 2131099732;

            // aapt resource value: 0x7f060055
            public const int menu_item_delete_www = 2131099733;

            // aapt resource value: 0x7f060056
            public const int menu_item_edit_www = 2131099734;

            // aapt resource value: 0x7f060057
            public const int menu_item_newproduct_www = 2131099735;

            // aapt resource value: 0x7f060058
            public const int menu_item_refresh_www = 2131099736;

            // aapt resource value: 0x7f060059
            public const int menu_item_submit_www = 2131099737;

            // aapt resource value: 0x7f06005a
            public const int menu_item_togglewishlist_www = 2131099738;

            // aapt resource value: 0x7f06005b
            public const int menu_item_wishlist_www = 2131099739;

            // aapt resource value: 0x7f06005c
            public const int menu_photo_www = 2131099740;

            // aapt resource value: 0x7f06005d
            public const int menu_scanbarcode_www = 2131099741;

            // aapt resource value: 0x7f06005e
            public const int miAddFriend = 2131099742;

            // aapt resource value: 0x7f06005f
            public const int miAddProduct = 2131099743;

            // aapt resource value: 0x7f060060
            public const int miBasket = 2131099744;

            // aapt resource value: 0x7f060061
            public const int miMyAccount = 2131099745;

            // aapt resource value: 0x7f060062
            public const int miScan = 2131099746;

            // aapt resource value: 0x7f060063
            public const int miUserSignin = 2131099747;

            // aapt resource value: 0x7f060003
            public const int name = 2131099651;

            // aapt resource value: 0x7f060035
            public const int newstorename = 2131099701;

            // aapt resource value: 0x7f06001f
            public const int passwordedittext = 2131099679;

            // aapt resource value: 0x7f060032
            public const int phoneedittext = 2131099698;

            // aapt resource value: 0x7f06000d
            public const int productColour = 2131099661;

            // aapt resource value: 0x7f06000e
            public const int productSize = 2131099662;

            // aapt resource value: 0x7f060036
            public const int productURL = 2131099702;

            // aapt resource value: 0x7f060015
            public const int receiptURL = 2131099669;

            // aapt resource value: 0x7f060013
            public const int relativeLayout2 = 2131099667;

            // aapt resource value: 0x7f06002a
            public const int space1 = 2131099690;

            // aapt resource value: 0x7f060001
            public const int textView1 = 2131099649;

            // aapt resource value: 0x7f060008
            public const int textView2 = 2131099656;

            // aapt resource value: 0x7f060024
            public const int textView3 = 2131099684;

            // aapt resource value: 0x7f060012
            public const int textView4 = 2131099666;

            // aapt resource value: 0x7f06002d
            public const int textView5 = 2131099693;

            // aapt resource value: 0x7f060033
            public const int textView6 = 2131099699;

            // aapt resource value: 0x7f06001b
            public const int textViewStatus = 2131099675;

            // aapt resource value: 0x7f060064
            public const int txtBarcode = 2131099748;

            // aapt resource value: 0x7f060065
            public const int txtStorename = 2131099749;

            // aapt resource value: 0x7f060066
            public const int webView1 = 2131099750;

            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public class Layout
        {
            // aapt resource value: 0x7f030000
            public const int _itemBasket = 2130903040;

            // aapt resource value: 0x7f030001
            public const int _itemFriend = 2130903041;

            // aapt resource value: 0x7f030002
            public const int _itemOrderReceipt = 2130903042;

            // aapt resource value: 0x7f030003
            public const int _itemPaymentCard = 2130903043;

            // aapt resource value: 0x7f030004
            public const int _itemReceipt = 2130903044;

            // aapt resource value: 0x7f030005
            public const int _itemRelatedProduct = 2130903045;

            // aapt resource value: 0x7f030006
            public const int _itemStore = 2130903046;

            // aapt resource value: 0x7f030007
            public const int _wishListItem = 2130903047;

            // aapt resource value: 0x7f030008
            public const int AddFriendsView = 2130903048;

            // aapt resource value: 0x7f030009
            public const int AddNewProductView = 2130903049;

            // aapt resource value: 0x7f03000a
            public const int AddPaymentCardView = 2130903050;

            // aapt resource value: 0x7f03000b
            public const int BasketView = 2130903051;

            // aapt resource value: 0x7f03000c
            public const int DisplayReceiptView = 2130903052;

            // aapt resource value: 0x7f03000d
            public const int edittext_validation = 2130903053;

            // aapt resource value: 0x7f030026
            public const int GettingStartedScreen = 2130903078;

            // aapt resource value: 0x7f03000e
            public const int GettingStartedView = 2130903054;

            // aapt resource value: 0x7f03000f
            public const int HomeScreenView = 2130903055;

            // aapt resource value: 0x7f030027
            public const int InstructionSplashScreen = 2130903079;

            // aapt resource value: 0x7f030010
            public const int InstructionView = 2130903056;

            // aapt resource value: 0x7f030011
            public const int loading = 2130903057;

            // aapt resource value: 0x7f030012
            public const int loadingimage = 2130903058;

            // aapt resource value: 0x7f030013
            public const int loadingprogress = 2130903059;

            // aapt resource value: 0x7f030014
            public const int LoginView = 2130903060;

            // aapt resource value: 0x7f030028
            public const int ManualBarcodeEntryScreen = 2130903080;

            // aapt resource value: 0x7f030015
            public const int ManualBarcodeEntryView = 2130903061;

            // aapt resource value: 0x7f030029
            public const int ManualStorenameEntryScreen = 2130903081;

            // aapt resource value: 0x7f030016
            public const int MyAccountView = 2130903062;

            // aapt resource value: 0x7f030017
            public const int MyTransactionsView = 2130903063;

            // aapt resource value: 0x7f030018
            public const int PasscodeEntryView = 2130903064;

            // aapt resource value: 0x7f030019
            public const int ProcessPaymentView = 2130903065;

            // aapt resource value: 0x7f03002a
            public const int Product = 2130903082;

            // aapt resource value: 0x7f03001a
            public const int ProductView = 2130903066;

            // aapt resource value: 0x7f03001b
            public const int RegisterView = 2130903067;

            // aapt resource value: 0x7f03002b
            public const int RelatedProducts = 2130903083;

            // aapt resource value: 0x7f03001c
            public const int RelatedProductsView = 2130903068;

            // aapt resource value: 0x7f03001d
            public const int SelectFriendsView = 2130903069;

            // aapt resource value: 0x7f03001e
            public const int SelectPaymentCardView = 2130903070;

            // aapt resource value: 0x7f03001f
            public const int SettingsView = 2130903071;

            // aapt resource value: 0x7f030020
            public const int SplashScreen = 2130903072;

            // aapt resource value: 0x7f030021
            public const int StoreLookupView = 2130903073;

            // aapt resource value: 0x7f03002c
            public const int View_AddFriend = 2130903084;

            // aapt resource value: 0x7f03002d
            public const int View_AddNewProduct = 2130903085;

            // aapt resource value: 0x7f03002e
            public const int View_AddPaymentCard = 2130903086;

            // aapt resource value: 0x7f03002f
            public const int View_Basket = 2130903087;

            // aapt resource value: 0x7f030030
            public const int View_DisplayReceipt = 2130903088;

            // aapt resource value: 0x7f030031
            public const int View_HomeScreen = 2130903089;

            // aapt resource value: 0x7f030032
            public const int View_Login = 2130903090;

            // aapt resource value: 0x7f030033
            public const int View_MyTransactions = 2130903091;

            // aapt resource value: 0x7f030034
            public const int View_PasscodeEntry = 2130903092;

            // aapt resource value: 0x7f030035
            public const int View_ProcessPayment = 2130903093;

            // aapt resource value: 0x7f030036
            public const int View_Register = 2130903094;

            // aapt resource value: 0x7f030037
            public const int View_SelectFriends = 2130903095;

            // aapt resource value: 0x7f030038
            public const int View_SelectPaymentCard = 2130903096;

            // aapt resource value: 0x7f030039
            public const int View_WebFrame = 2130903097;

            // aapt resource value: 0x7f030022
            public const int WebFrameView = 2130903074;

            // aapt resource value: 0x7f03003a
            public const int WishList = 2130903098;

            // aapt resource value: 0x7f030023
            public const int WishListView = 2130903075;

            // aapt resource value: 0x7f030024
            public const int zxingscanneractivitylayout = 2130903076;

            // aapt resource value: 0x7f030025
            public const int zxingscannerfragmentlayout = 2130903077;

            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }

        public class Menu
        {
            // aapt resource value: 0x7f080000
            public const int addpaymentcard_activity_actions = 2131230720;

            // aapt resource value: 0x7f080001
            public const int addproduct_activity_actions = 2131230721;

            // aapt resource value: 0x7f080002
            public const int basket_activity_actions = 2131230722;

            // aapt resource value: 0x7f080003
            public const int main_activity_actions = 2131230723;

            // aapt resource value: 0x7f080004
            public const int main_activity_actions_loggedin = 2131230724;

            // aapt resource value: 0x7f08000e
            public const int menu_AddPaymentCardView = 2131230734;

            // aapt resource value: 0x7f08000f
            public const int menu_AddProductView = 2131230735;

            // aapt resource value: 0x7f080010
            public const int menu_BasketView = 2131230736;

            // aapt resource value: 0x7f080011
            public const int menu_DisplayReceiptView = 2131230737;

            // aapt resource value: 0x7f080012
            public const int menu_HomeScreen = 2131230738;

            // aapt resource value: 0x7f080013
            public const int menu_product_addtowishlist_www = 2131230739;

            // aapt resource value: 0x7f080014
            public const int menu_product_wishlist_remove_edit_www = 2131230740;

            // aapt resource value: 0x7f080015
            public const int menu_product_wishlist_remove_www = 2131230741;

            // aapt resource value: 0x7f080016
            public const int menu_SelectPaymentCardView = 2131230742;

            // aapt resource value: 0x7f080005
            public const int paymentpinentry_activity_actions = 2131230725;

            // aapt resource value: 0x7f080006
            public const int product_activity_actions = 2131230726;

            // aapt resource value: 0x7f080007
            public const int product_activity_actions_inwishlist = 2131230727;

            // aapt resource value: 0x7f080008
            public const int product_activity_actions_live = 2131230728;

            // aapt resource value: 0x7f080009
            public const int register_activity_actions = 2131230729;

            // aapt resource value: 0x7f08000a
            public const int selectcard_activity_actions = 2131230730;

            // aapt resource value: 0x7f08000b
            public const int webview_activity_actions = 2131230731;

            // aapt resource value: 0x7f080017
            public const int wishlist = 2131230743;

            // aapt resource value: 0x7f08000c
            public const int wishlist_activity_actions = 2131230732;

            // aapt resource value: 0x7f08000d
            public const int wishlist_activity_actions_loggedin = 2131230733;

            static Menu()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu()
            {
            }
        }

        public class String
        {
            // aapt resource value: 0x7f040001
            public const int ApplicationName = 2130968577;

            // aapt resource value: 0x7f040000
            public const int Hello = 2130968576;

            // aapt resource value: 0x7f040003
            public const int action_add_card = 2130968579;

            // aapt resource value: 0x7f040018
            public const int action_add_friend = 2130968600;

            // aapt resource value: 0x7f040006
            public const int action_addpaymentcard = 2130968582;

            // aapt resource value: 0x7f040011
            public const int action_addtowishlist = 2130968593;

            // aapt resource value: 0x7f040012
            public const int action_askafriend = 2130968594;

            // aapt resource value: 0x7f040019
            public const int action_basket = 2130968601;

            // aapt resource value: 0x7f040009
            public const int action_buynow = 2130968585;

            // aapt resource value: 0x7f04001a
            public const int action_camera = 2130968602;

            // aapt resource value: 0x7f04000d
            public const int action_clearbasket = 2130968589;

            // aapt resource value: 0x7f04000c
            public const int action_confirm = 2130968588;

            // aapt resource value: 0x7f04001b
            public const int action_location = 2130968603;

            // aapt resource value: 0x7f040013
            public const int action_logout = 2130968595;

            // aapt resource value: 0x7f04000a
            public const int action_myaccount = 2130968586;

            // aapt resource value: 0x7f04000b
            public const int action_mytransactions = 2130968587;

            // aapt resource value: 0x7f040008
            public const int action_processpayment = 2130968584;

            // aapt resource value: 0x7f04000f
            public const int action_refresh = 2130968591;

            // aapt resource value: 0x7f040015
            public const int action_register = 2130968597;

            // aapt resource value: 0x7f040007
            public const int action_remove = 2130968583;

            // aapt resource value: 0x7f040017
            public const int action_removepaymentcard = 2130968599;

            // aapt resource value: 0x7f040005
            public const int action_scanbarcode = 2130968581;

            // aapt resource value: 0x7f040016
            public const int action_scanbarcodemanually = 2130968598;

            // aapt resource value: 0x7f040010
            public const int action_scancard = 2130968592;

            // aapt resource value: 0x7f040004
            public const int action_search = 2130968580;

            // aapt resource value: 0x7f04001d
            public const int action_share_friend = 2130968605;

            // aapt resource value: 0x7f04000e
            public const int action_signin = 2130968590;

            // aapt resource value: 0x7f04001c
            public const int action_tag = 2130968604;

            // aapt resource value: 0x7f040014
            public const int action_wishlist = 2130968596;

            // aapt resource value: 0x7f040002
            public const int library_name = 2130968578;

            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }
        }

        public class Style
        {
            // aapt resource value: 0x7f070003
            public const int EditTextValid = 2131165187;

            // aapt resource value: 0x7f070004
            public const int KeypadButton = 2131165188;

            // aapt resource value: 0x7f070005
            public const int KeypadButtonBlank = 2131165189;

            // aapt resource value: 0x7f070002
            public const int LoginPageButton = 2131165186;

            // aapt resource value: 0x7f070001
            public const int CalleraTheme = 2131165185;

            // aapt resource value: 0x7f070006
            public const int PinEntryTextEntry = 2131165190;

            // aapt resource value: 0x7f070007
            public const int PrimaryActionButton = 2131165191;

            // aapt resource value: 0x7f070000
            public const int Theme_Splash = 2131165184;

            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }

        public class Styleable
        {
            public static int[] MvxBinding;

            // aapt resource value: 0
            public const int MvxBinding_MvxBind = 0;

            // aapt resource value: 1
            public const int MvxBinding_MvxLang = 1;

            public static int[] MvxControl;

            // aapt resource value: 0
            public const int MvxControl_MvxTemplate = 0;

            public static int[] MvxImageView;

            // aapt resource value: 0
            public const int MvxImageView_MvxSource = 0;

            public static int[] MvxListView;

            // aapt resource value: 1
            public const int MvxListView_MvxDropDownItemTemplate = 1;

            // aapt resource value: 0
            public const int MvxListView_MvxItemTemplate = 0;

            public static int[] ProgressWheel;

            // aapt resource value: 3
            public const int ProgressWheel_ahBarColor = 3;

            // aapt resource value: 11
            public const int ProgressWheel_ahBarLength = 11;

            // aapt resource value: 10
            public const int ProgressWheel_ahBarWidth = 10;

            // aapt resource value: 8
            public const int ProgressWheel_ahCircleColor = 8;

            // aapt resource value: 7
            public const int ProgressWheel_ahDelayMillis = 7;

            // aapt resource value: 9
            public const int ProgressWheel_ahRadius = 9;

            // aapt resource value: 4
            public const int ProgressWheel_ahRimColor = 4;

            // aapt resource value: 5
            public const int ProgressWheel_ahRimWidth = 5;

            // aapt resource value: 6
            public const int ProgressWheel_ahSpinSpeed = 6;

            // aapt resource value: 0
            public const int ProgressWheel_ahText = 0;

            // aapt resource value: 1
            public const int ProgressWheel_ahTextColor = 1;

            // aapt resource value: 2
            public const int ProgressWheel_ahTextSize = 2;

            static Styleable()
            {
                MvxBinding = new int[] {
                        2130771980,
                        2130771981};
                MvxControl = new int[] {
                        2130771982};
                MvxImageView = new int[] {
                        2130771985};
                MvxListView = new int[] {
                        2130771983,
                        2130771984};
                ProgressWheel = new int[] {
                        2130771968,
                        2130771969,
                        2130771970,
                        2130771971,
                        2130771972,
                        2130771973,
                        2130771974,
                        2130771975,
                        2130771976,
                        2130771977,
                        2130771978,
                        2130771979};
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }
        }
    }
}
#pragma warning restore 1591
