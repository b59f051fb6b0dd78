/*
 * Four corner positions, numbered zero to three, for placing a popup.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HPopupRelatedPosition 
    { 
        UpperLeft = 0, 
        UpperRight = 1, 
        LowerLeft = 2, 
        LowerRight = 3 
    }
}
