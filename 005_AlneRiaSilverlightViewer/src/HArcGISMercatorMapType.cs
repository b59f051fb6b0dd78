/*
 * Names the ArcGIS map styles; each Labels member draws a reference label layer over the base
 * style of the same name.
 */
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public enum HArcGISMercatorMapType 
    { 
        Default,  
        Imagery, 
        ImageryLabels, 
        Streets, 
        Topographic, 
        USATopoMap, 
        Terrain, 
        TerrainLabels 
    }
}
