/*
 * Pairs a ulong ID with the raw byte form of a zone layout.
 */
using System;
using IXVEVO.DesktopPartition.Interfaces;
using IXVEVO.DesktopPartition.Model;

namespace IXVEVO.DesktopPartition.Model
{
    public class CustomPartition : ICustomPartition
    {
        public ulong ID { get; set; }
        public Byte[] Partitions { get; set; }
    }
}
