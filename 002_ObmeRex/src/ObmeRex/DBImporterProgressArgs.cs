/*
 * Progress snapshot for a database import: current entry, total entries and estimated time left.
 */
using System;

namespace ObmeRex
{
    public struct DBImporterProgressArgs
    {
        public int entryCurrent;
        public int entryTotal;
        public TimeSpan estimatedLeft;
    }
}
