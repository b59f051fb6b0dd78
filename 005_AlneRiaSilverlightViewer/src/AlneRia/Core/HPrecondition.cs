using System;
using System.Collections.ObjectModel;
using System.Globalization;
using AlneRia.SilverlightViewer;

namespace AlneRia.Core
{
    /// <summary>
    /// 地理相关类型的前提条件的检查设施.
    /// </summary>
    internal static class HPrecondition
    {
        public static void CheckArgumentNull(object arg, string argName)
        {
            if (arg == null)
            {
                throw new ArgumentNullException(argName);
            }
        }

        public static void CheckArgumentNullOrEmpty(string arg, string argName)
        {
            if (string.IsNullOrEmpty(arg))
            {
                throw new ArgumentNullException(argName, Res.HPrecondition_CheckArgumentNullOrEmpty);
            }
        }

        public static void CheckArgumentWkbByteOrder(HWkbByteOrder arg, string argName)
        {
            switch (arg)
            {
                case HWkbByteOrder.BigEndian:
                case HWkbByteOrder.LittleEndian:
                    return;
                default:
                    throw new ArgumentOutOfRangeException(argName,
                        Res.HPrecondition_CheckArgumentWkbByteOrder);
            }
        }

        public static void CheckArgumentRange(double arg, double endInclusive, string argName, string endInclusiveName)
        {
            if (arg > endInclusive)
            {
                throw new ArgumentOutOfRangeException(
                    string.Format(CultureInfo.InvariantCulture, "{0}&{1}", argName, endInclusiveName),
                    string.Format(CultureInfo.InvariantCulture, "{0} is bigger than {1}.", argName, endInclusiveName));
            }
        }

        public static void CheckArgumentRange(double arg, string argName, double begin, HRangeIncluding beginIncluding,
            double end, HRangeIncluding endIncluding)
        {
            bool isInRange = false;
            if (arg > begin || (arg == begin && beginIncluding == HRangeIncluding.Include))
            {
                if (arg < end || (arg == end && endIncluding == HRangeIncluding.Include))
                {
                    isInRange = true;
                }
            }
            //判断是否没有落在范围内；如果没有，则返回一个异常值；
            if (!isInRange)
            {
                throw new ArgumentOutOfRangeException(argName, Res.HPrecondition_CheckArgumentRange);
            }
        }

        public static void CheckArgumentRadians(double arg, string argName)
        {
            if (arg < 0)
            {
            }
        }

        public static void CheckArgumentColorHex(string arg, string argName)
        {
            if (string.IsNullOrEmpty(arg) || arg.Length == 0 || !arg.StartsWith("#", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(Res.HPrecondition_CheckArgumentColorHex, argName);
            }
        }

        public static void CheckArgumentFeatureOverlay(string overlayId, MapViewer mapViewerControl, string argName)
        {
            var overlay = mapViewerControl.Overlays[overlayId] as HFeatureOverlay;
            if (overlay == null)
            {
                throw new ArgumentException(Res.HPrecondition_invalid_overlay, argName);
            }
        }

        public static void CheckArgumentNan(double arg, string argName)
        {
            if (double.IsNaN(arg))
            {
                throw new ArgumentException(Res.HPrecondition_CheckArgumentNan, argName);
            }
        }

        public static void CheckArgumentHGeographyUnit(HGeographyUnit arg, string argName)
        {
            switch (arg)
            {
                case HGeographyUnit.DecimalDegree:
                case HGeographyUnit.Meter:
                case HGeographyUnit.Unknown:
                    return;
                default:
                    throw new ArgumentOutOfRangeException(argName, Res.HPrecondition_CheckArgumentHGeographyUnit);
            }
        }

        public static void CheckArgumentHDistanceUnit(HDistanceUnit arg, string argName)
        {
            switch (arg)
            {
                case HDistanceUnit.Meter:
                case HDistanceUnit.Kilometer:
                case HDistanceUnit.Mile:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(argName, Res.HPrecondition_CheckArgumentHDistanceUnit);

            }
        }

        public static void CheckArgumentHBufferCapType(HBufferCapType arg, string argName)
        {
            switch (arg)
            {
                case HBufferCapType.Butt:
                case HBufferCapType.Round:
                case HBufferCapType.Square:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(argName, Res.HPrecondition_CheckArgumentHDistanceUnit);

            }
        }

        public static void CheckArgumentGeographyUnitMetre(HGeographyUnit arg, string argName)
        {
            if (arg != HGeographyUnit.Meter)
            {
                throw new ArgumentException(Res.HPrecondition_CheckArgumentGeographyUnitMetre, argName);
            }
        }

        public static void CheckArgumentRender(HRenderQuality arg, string argName)
        {
            switch (arg)
            {
                case HRenderQuality.HighSpeed:
                case HRenderQuality.HighQuality:
                case HRenderQuality.Default:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(argName, Res.HPrecondition_CheckArgumentRender);
            }
        }

        public static void CheckArgumentDegreeOrMetre(double arg, string argName)
        {
            if (arg < 0)
            {
                throw new ArgumentOutOfRangeException(argName, Res.HFeature_CheckB_Must_Bigger_Zero_Value);
            }
        }

        public static void CheckNotLessZero(double arg, string argName)
        {
            if (arg <= 0)
            {
                throw new ArgumentOutOfRangeException(argName, Res.HFeature_CheckB_Must_Bigger_Zero_Value);
            }
        }

        public static void CheckArgumentInitExtentShape(HRectangle initExtent, double width,
            HPoint centerPoint, Collection<double> coordinates)
        {
            if (initExtent == null && width < 1 &&
                (centerPoint == null || Double.IsNaN(centerPoint.X) || Double.IsNaN(centerPoint.Y)) &&
                (coordinates == null || coordinates.Count == 0))
            {
                throw new ArgumentException(Res.HPrecondition_CheckArgumentInitExtentShape);
            }
        }

        public static void CheckArgumentIsCircle(HShape arg)
        {
            if (arg.WellKnownType != HWellKnownType.Circle)
            {
                throw new ArgumentException(Res.HPrecondition_CheckArgumentIsCircle, "shape");
            }
        }

        public static void CheckIsOpened(HDataProvider dataprovider)
        {
            if (!dataprovider.IsOpened)
            {
                throw new InvalidOperationException(Res.HPrecondition_CheckIsOpened);
            }
        }
    }
}
