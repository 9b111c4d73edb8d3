/*
 * Implemented by a report data source whose rows carry a date: the earliest and the latest date of
 * its rows, null when there is none.
 */
using System;

namespace EasyFirma.Reports
{
    public interface IDateSource
    {
        DateTime? GetMinDate();

        DateTime? GetMaxDate();
    }
}
