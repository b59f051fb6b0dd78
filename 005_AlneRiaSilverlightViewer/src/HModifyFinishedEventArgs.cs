/*
 * Event data for a finished modification: the modified feature, which is null with the
 * parameterless constructor, and an IsCanceled flag that starts as false.
 */
using System;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HModifyFinishedEventArgs : EventArgs
    {
        private HFeature m_ModifiedFeature;
        private bool m_IsCanceled;

        public HModifyFinishedEventArgs() : this(null)
        {
        }

        public HModifyFinishedEventArgs(HFeature modifiedFeature)
        {
            m_ModifiedFeature = modifiedFeature;
        }


        public HFeature ModifiedFeature
        {
            get { return m_ModifiedFeature; }
            set { m_ModifiedFeature = value; }
        }

        public bool IsCanceled
        {
            get { return m_IsCanceled; }
            set { m_IsCanceled = value; }
        }
    }
}
