/*
 * Sequential native record holding two raw pointers, to a classification object and to its
 * attributes, both dereferenced by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationFolderContent
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationFolderContent
    {
        public IntPtr classificationObject;
        public IntPtr classificationAttributes;
    }
}
