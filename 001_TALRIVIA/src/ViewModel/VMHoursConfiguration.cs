/*
 * Pairs a day's shift hours, as whole hours, with the hours documented that day.
 */
using System;

namespace TALRIVIA.ViewModel
{
    public class VMHoursConfiguration
    {
        public DateTime Day { get; set; }
        public int ShiftHours { get; set; }
        public double DocumentedHours { get; set; }
        public bool IsShiftHrsExtended { get; set; }
    }
}
