namespace AlneRia.Core
{
    /// <summary>
    /// The messages of the checks and conversions.
    /// </summary>
    internal static class Res
    {
        internal static string HPrecondition_CheckArgumentNullOrEmpty { get { return "The value must not be null or empty."; } }
        internal static string HPrecondition_CheckArgumentWkbByteOrder { get { return "The byte order must be big endian or little endian."; } }
        internal static string HPrecondition_CheckArgumentRange { get { return "The value is out of its range."; } }
        internal static string HPrecondition_CheckArgumentColorHex { get { return "The colour must be written in hexadecimal and begin with '#'."; } }
        internal static string HPrecondition_invalid_overlay { get { return "There is no feature overlay of that id."; } }
        internal static string HPrecondition_CheckArgumentNan { get { return "The value must be a number."; } }
        internal static string HPrecondition_CheckArgumentHGeographyUnit { get { return "The geography unit is not supported."; } }
        internal static string HPrecondition_CheckArgumentHDistanceUnit { get { return "The distance unit is not supported."; } }
        internal static string HPrecondition_CheckArgumentGeographyUnitMetre { get { return "The map unit must be the meter."; } }
        internal static string HPrecondition_CheckArgumentRender { get { return "The render quality is not supported."; } }
        internal static string HFeature_CheckB_Must_Bigger_Zero_Value { get { return "The value must be bigger than zero."; } }
        internal static string HPrecondition_CheckArgumentInitExtentShape { get { return "The map needs an extent, a scale and centre, or client scales."; } }
        internal static string HPrecondition_CheckArgumentIsCircle { get { return "The shape must be a circle."; } }
        internal static string HPrecondition_CheckIsOpened { get { return "The data provider is not opened."; } }
        internal static string HSilverlightExtension_NotSupportedBrush { get { return "Only solid colour and image brushes are supported."; } }
    }
}
