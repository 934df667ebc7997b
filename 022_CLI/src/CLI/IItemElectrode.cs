/*
 * Declares an electrode item whose three properties match the parameter types of
 * AddItemsElectrodesCallback, plus a property-change hook.
 */
using System.Collections.Generic;

namespace CLI
{
    public interface IItemElectrode
    {
        List<int?> IdElectrode { get; set; }

        double YOrZValue { get; set; }

        List<bool> Duplicate { get; set; }

        void OnPropertyChanged(string propertyName);
    }
}
