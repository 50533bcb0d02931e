/*
 * Plain mutable record of four auto-properties, a string, two 16-bit integers and a flag, held in
 * QBConnectivity.m_QBInstances and returned by GetQBInstanceList.
 */
using System;
using Microsoft.Win32;

namespace NetworkRepairCore
{
    public class QBInstance
    {
        public string qbexe
        {
            get;
            set;
        }

        public Int16 productMajorVer
        {
            get;
            set;
        }

        public Int16 releaseNum
        {
            get;
            set;
        }

        public Boolean HostingMode
        {
            get;
            set;
        }
    };
}
