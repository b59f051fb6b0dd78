namespace AlneRia.Core {
	/// Provides predefined color values.
	public static class HColors {
		/// The SystemColors.ActiveBorder system color.
		public static HColor ActiveBorder { get { return new HColor("ActiveBorder", 255, 212, 208, 200); } }

		/// The SystemColors.ActiveCaption system color.
		public static HColor ActiveCaption { get { return new HColor("ActiveCaption", 255, 0, 84, 227); } }

		/// The SystemColors.ActiveCaptionText system color.
		public static HColor ActiveCaptionText { get { return new HColor("ActiveCaptionText", 255, 255, 255, 255); } }

		/// The SystemColors.AppWorkspace system color.
		public static HColor AppWorkspace { get { return new HColor("AppWorkspace", 255, 128, 128, 128); } }

		/// The SystemColors.Control system color.
		public static HColor Control { get { return new HColor("Control", 255, 236, 233, 216); } }

		/// The SystemColors.ControlDark system color.
		public static HColor ControlDark { get { return new HColor("ControlDark", 255, 172, 168, 153); } }

		/// The SystemColors.ControlDarkDark system color.
		public static HColor ControlDarkDark { get { return new HColor("ControlDarkDark", 255, 113, 111, 100); } }

		/// The SystemColors.ControlLight system color.
		public static HColor ControlLight { get { return new HColor("ControlLight", 255, 241, 239, 226); } }

		/// The SystemColors.ControlLightLight system color.
		public static HColor ControlLightLight { get { return new HColor("ControlLightLight", 255, 255, 255, 255); } }

		/// The SystemColors.ControlText system color.
		public static HColor ControlText { get { return new HColor("ControlText", 255, 0, 0, 0); } }

		/// The SystemColors.Desktop system color.
		public static HColor Desktop { get { return new HColor("Desktop", 255, 0, 78, 152); } }

		/// The SystemColors.GrayText system color.
		public static HColor GrayText { get { return new HColor("GrayText", 255, 172, 168, 153); } }

		/// The SystemColors.Highlight system color.
		public static HColor Highlight { get { return new HColor("Highlight", 255, 49, 106, 197); } }

		/// The SystemColors.HighlightText system color.
		public static HColor HighlightText { get { return new HColor("HighlightText", 255, 255, 255, 255); } }

		/// The SystemColors.HotTrack system color.
		public static HColor HotTrack { get { return new HColor("HotTrack", 255, 0, 0, 128); } }

		/// The SystemColors.InactiveBorder system color.
		public static HColor InactiveBorder { get { return new HColor("InactiveBorder", 255, 212, 208, 200); } }

		/// The SystemColors.InactiveCaption system color.
		public static HColor InactiveCaption { get { return new HColor("InactiveCaption", 255, 122, 150, 223); } }

		/// The SystemColors.InactiveCaptionText system color.
		public static HColor InactiveCaptionText { get { return new HColor("InactiveCaptionText", 255, 216, 228, 248); } }

		/// The SystemColors.Info system color.
		public static HColor Info { get { return new HColor("Info", 255, 255, 255, 225); } }

		/// The SystemColors.InfoText system color.
		public static HColor InfoText { get { return new HColor("InfoText", 255, 0, 0, 0); } }

		/// The SystemColors.Menu system color.
		public static HColor Menu { get { return new HColor("Menu", 255, 255, 255, 255); } }

		/// The SystemColors.MenuText system color.
		public static HColor MenuText { get { return new HColor("MenuText", 255, 0, 0, 0); } }

		/// The SystemColors.ScrollBar system color.
		public static HColor ScrollBar { get { return new HColor("ScrollBar", 255, 212, 208, 200); } }

		/// The SystemColors.Window system color.
		public static HColor Window { get { return new HColor("Window", 255, 255, 255, 255); } }

		/// The SystemColors.WindowFrame system color.
		public static HColor WindowFrame { get { return new HColor("WindowFrame", 255, 0, 0, 0); } }

		/// The SystemColors.WindowText system color.
		public static HColor WindowText { get { return new HColor("WindowText", 255, 0, 0, 0); } }

		/// Gets the transparent.
		public static HColor Transparent { get { return new HColor("Transparent", 0, 255, 255, 255); } }

		/// Gets the alice blue.
		public static HColor AliceBlue { get { return new HColor("AliceBlue", 255, 240, 248, 255); } }

		/// Gets the antique white.
		public static HColor AntiqueWhite { get { return new HColor("AntiqueWhite", 255, 250, 235, 215); } }

		/// Gets the aqua.
		public static HColor Aqua { get { return new HColor("Aqua", 255, 0, 255, 255); } }

		/// Gets the aquamarine.
		public static HColor Aquamarine { get { return new HColor("Aquamarine", 255, 127, 255, 212); } }

		/// Gets the azure.
		public static HColor Azure { get { return new HColor("Azure", 255, 240, 255, 255); } }

		/// Gets the beige.
		public static HColor Beige { get { return new HColor("Beige", 255, 245, 245, 220); } }

		/// Gets the bisque.
		public static HColor Bisque { get { return new HColor("Bisque", 255, 255, 228, 196); } }

		/// Gets the black.
		public static HColor Black { get { return new HColor("Black", 255, 0, 0, 0); } }

		/// Gets the blanched almond.
		public static HColor BlanchedAlmond { get { return new HColor("BlanchedAlmond", 255, 255, 235, 205); } }

		/// Gets the blue.
		public static HColor Blue { get { return new HColor("Blue", 255, 0, 0, 255); } }

		/// Gets the blue violet.
		public static HColor BlueViolet { get { return new HColor("BlueViolet", 255, 138, 43, 226); } }

		/// Gets the brown.
		public static HColor Brown { get { return new HColor("Brown", 255, 165, 42, 42); } }

		/// Gets the burly wood.
		public static HColor BurlyWood { get { return new HColor("BurlyWood", 255, 222, 184, 135); } }

		/// Gets the cadet blue.
		public static HColor CadetBlue { get { return new HColor("CadetBlue", 255, 95, 158, 160); } }

		/// Gets the chartreuse.
		public static HColor Chartreuse { get { return new HColor("Chartreuse", 255, 127, 255, 0); } }

		/// Gets the chocolate.
		public static HColor Chocolate { get { return new HColor("Chocolate", 255, 210, 105, 30); } }

		/// Gets the coral.
		public static HColor Coral { get { return new HColor("Coral", 255, 255, 127, 80); } }

		/// Gets the cornflower blue.
		public static HColor CornflowerBlue { get { return new HColor("CornflowerBlue", 255, 100, 149, 237); } }

		/// Gets the cornsilk.
		public static HColor Cornsilk { get { return new HColor("Cornsilk", 255, 255, 248, 220); } }

		/// Gets the crimson.
		public static HColor Crimson { get { return new HColor("Crimson", 255, 220, 20, 60); } }

		/// Gets the cyan.
		public static HColor Cyan { get { return new HColor("Cyan", 255, 0, 255, 255); } }

		/// Gets the dark blue.
		public static HColor DarkBlue { get { return new HColor("DarkBlue", 255, 0, 0, 139); } }

		/// Gets the dark cyan.
		public static HColor DarkCyan { get { return new HColor("DarkCyan", 255, 0, 139, 139); } }

		/// Gets the dark goldenrod.
		public static HColor DarkGoldenrod { get { return new HColor("DarkGoldenrod", 255, 184, 134, 11); } }

		/// Gets the dark gray.
		public static HColor DarkGray { get { return new HColor("DarkGray", 255, 169, 169, 169); } }

		/// Gets the dark green.
		public static HColor DarkGreen { get { return new HColor("DarkGreen", 255, 0, 100, 0); } }

		/// Gets the dark khaki.
		public static HColor DarkKhaki { get { return new HColor("DarkKhaki", 255, 189, 183, 107); } }

		/// Gets the dark magenta.
		public static HColor DarkMagenta { get { return new HColor("DarkMagenta", 255, 139, 0, 139); } }

		/// Gets the dark olive green.
		public static HColor DarkOliveGreen { get { return new HColor("DarkOliveGreen", 255, 85, 107, 47); } }

		/// Gets the dark orange.
		public static HColor DarkOrange { get { return new HColor("DarkOrange", 255, 255, 140, 0); } }

		/// Gets the dark orchid.
		public static HColor DarkOrchid { get { return new HColor("DarkOrchid", 255, 153, 50, 204); } }

		/// Gets the dark red.
		public static HColor DarkRed { get { return new HColor("DarkRed", 255, 139, 0, 0); } }

		/// Gets the dark salmon.
		public static HColor DarkSalmon { get { return new HColor("DarkSalmon", 255, 233, 150, 122); } }

		/// Gets the dark sea green.
		public static HColor DarkSeaGreen { get { return new HColor("DarkSeaGreen", 255, 143, 188, 139); } }

		/// Gets the dark slate blue.
		public static HColor DarkSlateBlue { get { return new HColor("DarkSlateBlue", 255, 72, 61, 139); } }

		/// Gets the dark slate gray.
		public static HColor DarkSlateGray { get { return new HColor("DarkSlateGray", 255, 47, 79, 79); } }

		/// Gets the dark turquoise.
		public static HColor DarkTurquoise { get { return new HColor("DarkTurquoise", 255, 0, 206, 209); } }

		/// Gets the dark violet.
		public static HColor DarkViolet { get { return new HColor("DarkViolet", 255, 148, 0, 211); } }

		/// Gets the deep pink.
		public static HColor DeepPink { get { return new HColor("DeepPink", 255, 255, 20, 147); } }

		/// Gets the deep sky blue.
		public static HColor DeepSkyBlue { get { return new HColor("DeepSkyBlue", 255, 0, 191, 255); } }

		/// Gets the dim gray.
		public static HColor DimGray { get { return new HColor("DimGray", 255, 105, 105, 105); } }

		/// Gets the dodger blue.
		public static HColor DodgerBlue { get { return new HColor("DodgerBlue", 255, 30, 144, 255); } }

		/// Gets the firebrick.
		public static HColor Firebrick { get { return new HColor("Firebrick", 255, 178, 34, 34); } }

		/// Gets the floral white.
		public static HColor FloralWhite { get { return new HColor("FloralWhite", 255, 255, 250, 240); } }

		/// Gets the forest green.
		public static HColor ForestGreen { get { return new HColor("ForestGreen", 255, 34, 139, 34); } }

		/// Gets the fuchsia.
		public static HColor Fuchsia { get { return new HColor("Fuchsia", 255, 255, 0, 255); } }

		/// Gets the gainsboro.
		public static HColor Gainsboro { get { return new HColor("Gainsboro", 255, 220, 220, 220); } }

		/// Gets the ghost white.
		public static HColor GhostWhite { get { return new HColor("GhostWhite", 255, 248, 248, 255); } }

		/// Gets the gold.
		public static HColor Gold { get { return new HColor("Gold", 255, 255, 215, 0); } }

		/// Gets the goldenrod.
		public static HColor Goldenrod { get { return new HColor("Goldenrod", 255, 218, 165, 32); } }

		/// Gets the gray.
		public static HColor Gray { get { return new HColor("Gray", 255, 128, 128, 128); } }

		/// Gets the green.
		public static HColor Green { get { return new HColor("Green", 255, 0, 128, 0); } }

		/// Gets the green yellow.
		public static HColor GreenYellow { get { return new HColor("GreenYellow", 255, 173, 255, 47); } }

		/// Gets the honeydew.
		public static HColor Honeydew { get { return new HColor("Honeydew", 255, 240, 255, 240); } }

		/// Gets the hot pink.
		public static HColor HotPink { get { return new HColor("HotPink", 255, 255, 105, 180); } }

		/// Gets the indian red.
		public static HColor IndianRed { get { return new HColor("IndianRed", 255, 205, 92, 92); } }

		/// Gets the indigo.
		public static HColor Indigo { get { return new HColor("Indigo", 255, 75, 0, 130); } }

		/// Gets the ivory.
		public static HColor Ivory { get { return new HColor("Ivory", 255, 255, 255, 240); } }

		/// Gets the khaki.
		public static HColor Khaki { get { return new HColor("Khaki", 255, 240, 230, 140); } }

		/// Gets the lavender.
		public static HColor Lavender { get { return new HColor("Lavender", 255, 230, 230, 250); } }

		/// Gets the lavender blush.
		public static HColor LavenderBlush { get { return new HColor("LavenderBlush", 255, 255, 240, 245); } }

		/// Gets the lawn green.
		public static HColor LawnGreen { get { return new HColor("LawnGreen", 255, 124, 252, 0); } }

		/// Gets the lemon chiffon.
		public static HColor LemonChiffon { get { return new HColor("LemonChiffon", 255, 255, 250, 205); } }

		/// Gets the light blue.
		public static HColor LightBlue { get { return new HColor("LightBlue", 255, 173, 216, 230); } }

		/// Gets the light coral.
		public static HColor LightCoral { get { return new HColor("LightCoral", 255, 240, 128, 128); } }

		/// Gets the light cyan.
		public static HColor LightCyan { get { return new HColor("LightCyan", 255, 224, 255, 255); } }

		/// Gets the light goldenrod yellow.
		public static HColor LightGoldenrodYellow { get { return new HColor("LightGoldenrodYellow", 255, 250, 250, 210); } }

		/// Gets the light gray.
		public static HColor LightGray { get { return new HColor("LightGray", 255, 211, 211, 211); } }

		/// Gets the light green.
		public static HColor LightGreen { get { return new HColor("LightGreen", 255, 144, 238, 144); } }

		/// Gets the light pink.
		public static HColor LightPink { get { return new HColor("LightPink", 255, 255, 182, 193); } }

		/// Gets the light salmon.
		public static HColor LightSalmon { get { return new HColor("LightSalmon", 255, 255, 160, 122); } }

		/// Gets the light sea green.
		public static HColor LightSeaGreen { get { return new HColor("LightSeaGreen", 255, 32, 178, 170); } }

		/// Gets the light sky blue.
		public static HColor LightSkyBlue { get { return new HColor("LightSkyBlue", 255, 135, 206, 250); } }

		/// Gets the light slate gray.
		public static HColor LightSlateGray { get { return new HColor("LightSlateGray", 255, 119, 136, 153); } }

		/// Gets the light steel blue.
		public static HColor LightSteelBlue { get { return new HColor("LightSteelBlue", 255, 176, 196, 222); } }

		/// Gets the light yellow.
		public static HColor LightYellow { get { return new HColor("LightYellow", 255, 255, 255, 224); } }

		/// Gets the lime.
		public static HColor Lime { get { return new HColor("Lime", 255, 0, 255, 0); } }

		/// Gets the lime green.
		public static HColor LimeGreen { get { return new HColor("LimeGreen", 255, 50, 205, 50); } }

		/// Gets the linen.
		public static HColor Linen { get { return new HColor("Linen", 255, 250, 240, 230); } }

		/// Gets the magenta.
		public static HColor Magenta { get { return new HColor("Magenta", 255, 255, 0, 255); } }

		/// Gets the maroon.
		public static HColor Maroon { get { return new HColor("Maroon", 255, 128, 0, 0); } }

		/// Gets the medium aquamarine.
		public static HColor MediumAquamarine { get { return new HColor("MediumAquamarine", 255, 102, 205, 170); } }

		/// Gets the medium blue.
		public static HColor MediumBlue { get { return new HColor("MediumBlue", 255, 0, 0, 205); } }

		/// Gets the medium orchid.
		public static HColor MediumOrchid { get { return new HColor("MediumOrchid", 255, 186, 85, 211); } }

		/// Gets the medium purple.
		public static HColor MediumPurple { get { return new HColor("MediumPurple", 255, 147, 112, 219); } }

		/// Gets the medium sea green.
		public static HColor MediumSeaGreen { get { return new HColor("MediumSeaGreen", 255, 60, 179, 113); } }

		/// Gets the medium slate blue.
		public static HColor MediumSlateBlue { get { return new HColor("MediumSlateBlue", 255, 123, 104, 238); } }

		/// Gets the medium spring green.
		public static HColor MediumSpringGreen { get { return new HColor("MediumSpringGreen", 255, 0, 250, 154); } }

		/// Gets the medium turquoise.
		public static HColor MediumTurquoise { get { return new HColor("MediumTurquoise", 255, 72, 209, 204); } }

		/// Gets the medium violet red.
		public static HColor MediumVioletRed { get { return new HColor("MediumVioletRed", 255, 199, 21, 133); } }

		/// Gets the midnight blue.
		public static HColor MidnightBlue { get { return new HColor("MidnightBlue", 255, 25, 25, 112); } }

		/// Gets the mint cream.
		public static HColor MintCream { get { return new HColor("MintCream", 255, 245, 255, 250); } }

		/// Gets the misty rose.
		public static HColor MistyRose { get { return new HColor("MistyRose", 255, 255, 228, 225); } }

		/// Gets the moccasin.
		public static HColor Moccasin { get { return new HColor("Moccasin", 255, 255, 228, 181); } }

		/// Gets the navajo white.
		public static HColor NavajoWhite { get { return new HColor("NavajoWhite", 255, 255, 222, 173); } }

		/// Gets the navy.
		public static HColor Navy { get { return new HColor("Navy", 255, 0, 0, 128); } }

		/// Gets the old lace.
		public static HColor OldLace { get { return new HColor("OldLace", 255, 253, 245, 230); } }

		/// Gets the olive.
		public static HColor Olive { get { return new HColor("Olive", 255, 128, 128, 0); } }

		/// Gets the olive drab.
		public static HColor OliveDrab { get { return new HColor("OliveDrab", 255, 107, 142, 35); } }

		/// Gets the orange.
		public static HColor Orange { get { return new HColor("Orange", 255, 255, 165, 0); } }

		/// Gets the orange red.
		public static HColor OrangeRed { get { return new HColor("OrangeRed", 255, 255, 69, 0); } }

		/// Gets the orchid.
		public static HColor Orchid { get { return new HColor("Orchid", 255, 218, 112, 214); } }

		/// Gets the pale goldenrod.
		public static HColor PaleGoldenrod { get { return new HColor("PaleGoldenrod", 255, 238, 232, 170); } }

		/// Gets the pale green.
		public static HColor PaleGreen { get { return new HColor("PaleGreen", 255, 152, 251, 152); } }

		/// Gets the pale turquoise.
		public static HColor PaleTurquoise { get { return new HColor("PaleTurquoise", 255, 175, 238, 238); } }

		/// Gets the pale violet red.
		public static HColor PaleVioletRed { get { return new HColor("PaleVioletRed", 255, 219, 112, 147); } }

		/// Gets the papaya whip.
		public static HColor PapayaWhip { get { return new HColor("PapayaWhip", 255, 255, 239, 213); } }

		/// Gets the peach puff.
		public static HColor PeachPuff { get { return new HColor("PeachPuff", 255, 255, 218, 185); } }

		/// Gets the peru.
		public static HColor Peru { get { return new HColor("Peru", 255, 205, 133, 63); } }

		/// Gets the pink.
		public static HColor Pink { get { return new HColor("Pink", 255, 255, 192, 203); } }

		/// Gets the plum.
		public static HColor Plum { get { return new HColor("Plum", 255, 221, 160, 221); } }

		/// Gets the powder blue.
		public static HColor PowderBlue { get { return new HColor("PowderBlue", 255, 176, 224, 230); } }

		/// Gets the purple.
		public static HColor Purple { get { return new HColor("Purple", 255, 128, 0, 128); } }

		/// Gets the red.
		public static HColor Red { get { return new HColor("Red", 255, 255, 0, 0); } }

		/// Gets the rosy brown.
		public static HColor RosyBrown { get { return new HColor("RosyBrown", 255, 188, 143, 143); } }

		/// Gets the royal blue.
		public static HColor RoyalBlue { get { return new HColor("RoyalBlue", 255, 65, 105, 225); } }

		/// Gets the saddle brown.
		public static HColor SaddleBrown { get { return new HColor("SaddleBrown", 255, 139, 69, 19); } }

		/// Gets the salmon.
		public static HColor Salmon { get { return new HColor("Salmon", 255, 250, 128, 114); } }

		/// Gets the sandy brown.
		public static HColor SandyBrown { get { return new HColor("SandyBrown", 255, 244, 164, 96); } }

		/// Gets the sea green.
		public static HColor SeaGreen { get { return new HColor("SeaGreen", 255, 46, 139, 87); } }

		/// Gets the sea shell.
		public static HColor SeaShell { get { return new HColor("SeaShell", 255, 255, 245, 238); } }

		/// Gets the sienna.
		public static HColor Sienna { get { return new HColor("Sienna", 255, 160, 82, 45); } }

		/// Gets the silver.
		public static HColor Silver { get { return new HColor("Silver", 255, 192, 192, 192); } }

		/// Gets the sky blue.
		public static HColor SkyBlue { get { return new HColor("SkyBlue", 255, 135, 206, 235); } }

		/// Gets the slate blue.
		public static HColor SlateBlue { get { return new HColor("SlateBlue", 255, 106, 90, 205); } }

		/// Gets the slate gray.
		public static HColor SlateGray { get { return new HColor("SlateGray", 255, 112, 128, 144); } }

		/// Gets the snow.
		public static HColor Snow { get { return new HColor("Snow", 255, 255, 250, 250); } }

		/// Gets the spring green.
		public static HColor SpringGreen { get { return new HColor("SpringGreen", 255, 0, 255, 127); } }

		/// Gets the steel blue.
		public static HColor SteelBlue { get { return new HColor("SteelBlue", 255, 70, 130, 180); } }

		/// Gets the tan.
		public static HColor Tan { get { return new HColor("Tan", 255, 210, 180, 140); } }

		/// Gets the teal.
		public static HColor Teal { get { return new HColor("Teal", 255, 0, 128, 128); } }

		/// Gets the thistle.
		public static HColor Thistle { get { return new HColor("Thistle", 255, 216, 191, 216); } }

		/// Gets the tomato.
		public static HColor Tomato { get { return new HColor("Tomato", 255, 255, 99, 71); } }

		/// Gets the turquoise.
		public static HColor Turquoise { get { return new HColor("Turquoise", 255, 64, 224, 208); } }

		/// Gets the violet.
		public static HColor Violet { get { return new HColor("Violet", 255, 238, 130, 238); } }

		/// Gets the wheat.
		public static HColor Wheat { get { return new HColor("Wheat", 255, 245, 222, 179); } }

		/// Gets the white.
		public static HColor White { get { return new HColor("White", 255, 255, 255, 255); } }

		/// Gets the white smoke.
		public static HColor WhiteSmoke { get { return new HColor("WhiteSmoke", 255, 245, 245, 245); } }

		/// Gets the yellow.
		public static HColor Yellow { get { return new HColor("Yellow", 255, 255, 255, 0); } }

		/// Gets the yellow green.
		public static HColor YellowGreen { get { return new HColor("YellowGreen", 255, 154, 205, 50); } }

		/// get ButtonFace
		public static HColor ButtonFace { get { return new HColor("ButtonFace", 255, 236, 233, 216); } }

		/// get ButtonHighlight
		public static HColor ButtonHighlight { get { return new HColor("ButtonHighlight", 255, 255, 255, 255); } }

		/// get ButtonShadow
		public static HColor ButtonShadow { get { return new HColor("ButtonShadow", 255, 172, 168, 153); } }

		/// get GradientActiveCaption
		public static HColor GradientActiveCaption { get { return new HColor("GradientActiveCaption", 255, 61, 149, 255); } }

		/// get GradientInactiveCaption
		public static HColor GradientInactiveCaption { get { return new HColor("GradientInactiveCaption", 255, 157, 185, 235); } }

		/// get MenuBar
		public static HColor MenuBar { get { return new HColor("MenuBar", 255, 236, 233, 216); } }

		/// get MenuHighlight
		public static HColor MenuHighlight { get { return new HColor("MenuHighlight", 255, 49, 106, 197); } }
	}
}
