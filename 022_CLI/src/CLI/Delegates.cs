/*
 * Declares callback signatures for electrode list updates, messages tagged with an EErrorCli code,
 * and a native thunk that gets an error and a pointer.
 */
using System;
using System.Collections.Generic;

namespace CLI
{
    public delegate void AddItemsElectrodesCallback(List<int?> idElectrodes, double yOrZValue, List<bool> duplicates);

    public delegate void ClearItemsElectrodesCallback();

    public delegate void NativeThunkDelegate(EError error, nint vectorPtr);

    public delegate void ShowMessageCallback(EErrorCli error, List<string> txt);
}
