/*
 * Exposes a native Terra device to managed code by reading fields at fixed byte offsets inside its
 * native instance and forwarding calls to native functions. The instance holds two pointers: a
 * device block at offset 4 and a settings block at offset 20. Grids, levels and the quadripole
 * vector sit at offsets inside the device block, while timing and the sequence name sit inside the
 * settings block. Quadripoles are 28-byte records bounded by a begin and an end pointer, and the
 * lookup methods scan them and convert matches to QuadripoleCLI. Most members that touch native
 * memory end with GC.KeepAlive(this) so the wrapper stays reachable until the native call returns.
 */
using System;
using System.Collections.Generic;

namespace CLI
{
    public partial class TerraDeviceCli : TerraDeviceCli2
    {
        /// <summary>
        /// These four are plain managed values set and read by callers, and nothing in this class
        /// fills them from the native sequence.
        /// </summary>
        private int _nbQuadripoleWithoutOpti;
        private int _nbInjectionWithoutOpti;
        private int _nbChannelUsedWithoutOpti;
        private ValueType _estimatedAcqTimeWithoutOpti;

        private unsafe byte* DevicePointer
        {
            // Reads a pointer stored 4 bytes into the native instance, and every device-block
            // offset below is relative to it.
            get { return *(byte**)((byte*)m_Instance + 4); }
        }

        private unsafe byte* SettingsPointer
        {
            // Reads the pointer stored 20 bytes into the instance, which TimeMs, IpTiming and
            // SequenceName use as their base.
            get { return *(byte**)((byte*)m_Instance + 20); }
        }

        public unsafe GridCLI Grid
        {
            get
            {
                // Hands GridCLI the address of the TGrid 20 bytes into the device block, the same
                // address the GetQuadripoles overloads pass as the grid.
                GridCLI result = new GridCLI((TGrid*)(DevicePointer + 20));
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                TGrid* instance = value.GetInstance();

                // The setter passes the native TGrid behind value to a native setter for that
                // embedded grid.
                electretomo960_Sequence_set_Grid(DevicePointer + 20, instance);
                GC.KeepAlive(this);
            }
        }

        public unsafe LevelGridCLI LevelGrid
        {
            get
            {
                // Offset 128 is the level grid that NbLevel, FillGridLevels and the level add and
                // remove methods also use.
                LevelGridCLI result = new LevelGridCLI((LevelGrid*)(DevicePointer + 128));
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                LevelGrid* instance = value.GetInstance();

                electretomo960_Sequence_set_LevelGrid(DevicePointer + 128, instance);
                GC.KeepAlive(this);
            }
        }

        public unsafe SequenceCLI RollAlong
        {
            get
            {
                // A uint 12 bytes into the instance holds the roll-along id, and zero means none
                // and gives null. ClearRollAlong passes the address of this same field.
                uint rollAlongId = *(uint*)((byte*)m_Instance + 12);
                if (rollAlongId != 0)
                {
                    SequenceCLI result = new SequenceCLI(rollAlongId);
                    GC.KeepAlive(this);
                    return result;
                }

                GC.KeepAlive(this);
                return null;
            }
        }

        public static int MaxLevelBySpacing
        {
            get
            {
                return 255;
            }
        }

        public static int MaxCoefSpacing
        {
            get
            {
                return 64;
            }
        }

        public List<QuadripoleCLI> Quadripoles
        {
            get
            {
                // Each read builds a new progress object and makes a new GetQuadripoles call, so
                // the caller has no handle to cancel it.
                CancelProgressCallbackCli progress = new CancelProgressCallbackCli();
                return GetQuadripoles(progress);
            }
        }

        public unsafe double MaxInvDepthX
        {
            get
            {
                double result = electretomo960_InvSequence_MaxInvDepthX(DevicePointer);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe double MaxInvDepthYOrZ
        {
            get
            {
                double result = electretomo960_InvSequence_MaxInvDepthYOrZ(DevicePointer);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe int NbQuadripole
        {
            get
            {
                // The vector at offset 136 starts with begin and end pointers read as 4-byte ints.
                // Their byte difference divided by the 28-byte record size gives the count, so
                // begin 0x1000 and end 0x1054 give 84 / 28 = 3.
                Native.QuadStorage* pa = (Native.QuadStorage*)(DevicePointer + 136);
                int result = (*(int*)((byte*)pa + 4) - *(int*)pa) / 28;
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe int NbLevel
        {
            get
            {
                // The native uint is cast to int, so a count above int.MaxValue would come out
                // negative.
                uint num = electretomo960_GridLevel_NbLevels(DevicePointer + 128);
                int result = (int)num;
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe int MaxNbChannel
        {
            get
            {
                // Reading and writing this value go through two different native functions.
                uint num = electretomo960_EstimateSequence_NbChannelsMax(DevicePointer);
                int result = (int)num;
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // value is cast to uint, so -1 arrives as 4294967295.
                electretomo960_EstimateEvaluationPositionToDepth_MaxNbChannel(DevicePointer, (uint)value);
                GC.KeepAlive(this);
            }
        }

        public int NodeCommutationTime
        {
            get
            {
                // Returns the fixed 540 without reading native memory.
                GC.KeepAlive(this);
                return 540;
            }
        }

        public unsafe int TimeMs
        {
            get
            {
                int result = electretomo960_ConfigSyscal_get_TimeMs(SettingsPointer);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                electretomo960_ConfigSyscal_set_TimeMs(SettingsPointer, value);
                GC.KeepAlive(this);
            }
        }

        public unsafe IpTimingCLI IpTiming
        {
            get
            {
                // The timing block takes 92 bytes from offset 16 of the settings block, ending at
                // 108, where SequenceName's string starts. The getter wraps that address.
                IpTimingCLI result = new IpTimingCLI(SettingsPointer + 16);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                // The timing is copied into the settings; the caller keeps its own block.
                System.Runtime.InteropServices.NativeMemory.Copy(value.GetInstance(), SettingsPointer + 16, 92);
                GC.KeepAlive(this);
            }
        }

        public unsafe string SequenceName
        {
            get
            {
                // The native string is read through c_str and converted, and the setter converts
                // value to a char array and assigns it into the same native string.
                string result = ManagedFunction.char_array_to_string(std_string_c_str(SettingsPointer + 108));
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                sbyte* ptr = ManagedFunction.string_to_char_array(value);

                std_string_assign(SettingsPointer + 108, ptr);
                GC.KeepAlive(this);
            }
        }

        public int NbQuadripoleWithoutOpti
        {
            get { return _nbQuadripoleWithoutOpti; }
            set { _nbQuadripoleWithoutOpti = value; }
        }

        public int NbInjectionWithoutOpti
        {
            get { return _nbInjectionWithoutOpti; }
            set { _nbInjectionWithoutOpti = value; }
        }

        public int NbChannelUsedWithoutOpti
        {
            get { return _nbChannelUsedWithoutOpti; }
            set { _nbChannelUsedWithoutOpti = value; }
        }

        /// <summary>
        /// Because this is stored as ValueType, any struct can be assigned, and it is held boxed.
        /// </summary>
        public ValueType EstimatedAcqTimeWithoutOpti
        {
            get { return _estimatedAcqTimeWithoutOpti; }
            set { _estimatedAcqTimeWithoutOpti = value; }
        }

        public unsafe void SeqQuadripolesToCliQuadripoles(object data)
        {
            // data must be a ParamSeqQuadripolesToCliQuadripoles, and any other type makes this
            // cast throw InvalidCastException.
            ParamSeqQuadripolesToCliQuadripoles paramSeqQuadripolesToCliQuadripoles = (ParamSeqQuadripolesToCliQuadripoles)data;

            // Converts indexes from m_firstId to m_firstId + m_nbElements - 1, keeping offset
            // equal to i * 28. With m_firstId 100, m_nbElements 50 and 120 records, it handles 100
            // to 119 and then stops at the end check.
            int i = paramSeqQuadripolesToCliQuadripoles.m_firstId;
            int offset = i * 28;
            while (i < paramSeqQuadripolesToCliQuadripoles.m_nbElements + paramSeqQuadripolesToCliQuadripoles.m_firstId)
            {
                Native.QuadStorage* quadripoles = (Native.QuadStorage*)paramSeqQuadripolesToCliQuadripoles.m_quadripoles;
                // The vector length is read again on each pass, and an index at or past it ends
                // the loop without an error.
                if ((uint)i >= (uint)((*(int*)((byte*)quadripoles + 4) - *(int*)quadripoles) / 28))
                {
                    break;
                }

                // Cancelling returns at once and leaves the quadripoles already appended in
                // m_list.
                if (paramSeqQuadripolesToCliQuadripoles.m_progress.Cancel)
                {
                    return;
                }

                quadripoles = (Native.QuadStorage*)paramSeqQuadripolesToCliQuadripoles.m_quadripoles;
                byte* first = *(byte**)quadripoles;
                // A second bounds check against the same begin and end reports out of range
                // through the native helper before breaking.
                if ((uint)((*(byte**)((byte*)quadripoles + 4) - first) / 28) <= (uint)i)
                {
                    std__Xout_of_range();
                    break;
                }

                QuadripoleCLI quadripoleCLI = SequenceCLI.SeqQuadripoleToCliQuadripole(i, (Sequence.TQuadripole*)(first + offset), paramSeqQuadripolesToCliQuadripoles.m_gridElectrode, paramSeqQuadripolesToCliQuadripoles.m_electrodeDisposition, paramSeqQuadripolesToCliQuadripoles.m_progress);
                // Results go into the caller's m_list in index order.
                paramSeqQuadripolesToCliQuadripoles.m_list.Add(quadripoleCLI);
                i++;
                offset += 28;
            }

            GC.KeepAlive(this);
        }

        public unsafe void LoadSqt(SqtCli sqt)
        {
            // LoadSqt and ConvertToSqt pass the whole native instance rather than the device
            // block.
            TerraDevice* ptr = m_Instance;
            SqtNative* instance = sqt.GetInstance();
            electretomo960_TerraDevice_LoadSqt(ptr, instance);
            GC.KeepAlive(this);
        }

        public unsafe void ConvertToSqt(SqtCli sqt)
        {
            TerraDevice* ptr = m_Instance;
            SqtNative* instance = sqt.GetInstance();
            electretomo960_TerraDevice_ConvertToSqt(ptr, instance);
            GC.KeepAlive(this);
        }

        public unsafe void ComputeInjection(CancelProgressCallbackCli progress)
        {
            byte* device = DevicePointer;

            CancelProgressCallback* progress2 = progress.GetInstance();
            // The cancel-progress wrapper's native object is passed as a plain ProgressCallback.
            electretomo960_Calcul_ComputeInjection(device, (ProgressCallback*)progress2);
            GC.KeepAlive(this);
        }

        public unsafe void ClearRollAlong()
        {
            electretomo960_RollAlong_Clear((Native.RollAlongState*)((byte*)m_Instance + 12));
            GC.KeepAlive(this);
        }

        public unsafe void FillGridLevels(EElArray elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement, ETypeOfFullwaveStart typeOfFullwaveStart, double depthMaxExpected, double estimatedRho)
        {
            byte* levelGrid = DevicePointer + 128;
            EElectArrayType elArray2 = (EElectArrayType)elArray;
            ETypeOfMeasurement typeOfMeasurement2 = (ETypeOfMeasurement)typeOfMeasurement;
            EWaveForm waveForm;
            // Only two cases are listed, and any other value, including one outside the enum, gets
            // Duty50.
            switch (typeOfFullwaveStart)
            {
                case ETypeOfFullwaveStart.Rx100:
                    {
                        waveForm = EWaveForm.Duty100;
                        break;
                    }
                case ETypeOfFullwaveStart.TxRx100:
                    {
                        waveForm = EWaveForm.Duty100;
                        break;
                    }

                default:
                    {
                        waveForm = EWaveForm.Duty50;
                        break;
                    }
            }

            electretomo960_GridLevel_FillGrid(levelGrid, elArray2, xGridSize, xGridSpacing, typeOfMeasurement2, waveForm, depthMaxExpected, estimatedRho);
            GC.KeepAlive(this);
        }

        public unsafe void AddLevel(int spacing, int level)
        {
            byte* levelGrid = DevicePointer + 128;
            // AddLevel, AddLevels and RemoveLevel send spacing and level numbers to native code
            // with no check here, so range rules are the native routine's.
            electretomo960_GridLevel_AddLevel(levelGrid, spacing, level);
            GC.KeepAlive(this);
        }

        public unsafe void AddLevels(int spacing, int firstLevel, int lastLevel)
        {
            byte* levelGrid = DevicePointer + 128;
            electretomo960_GridLevel_AddLevels(levelGrid, spacing, firstLevel, lastLevel);
            GC.KeepAlive(this);
        }

        public unsafe void RemoveLevel(int spacing, int level)
        {
            byte* levelGrid = DevicePointer + 128;
            electretomo960_GridLevel_RemoveLevel(levelGrid, spacing, level);
            GC.KeepAlive(this);
        }

        public unsafe void RemoveAllLevels()
        {
            byte* levelGrid = DevicePointer + 128;
            electretomo960_GridLevel_RemoveAllLevel(levelGrid);
            GC.KeepAlive(this);
        }

        public unsafe List<QuadripoleCLI> GetQuadripoles(CancelProgressCallbackCli progress, int idA, int idB, List<Tuple<int, int>> listIdMn)
        {
            List<QuadripoleCLI> list = new List<QuadripoleCLI>();
            // Each (M, N) pair is looked up on its own against the fixed idA and idB, and each
            // lookup rescans from the first record, so the work grows with pairs times records.
            using (List<Tuple<int, int>>.Enumerator enumerator = listIdMn.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Tuple<int, int> current = enumerator.Current;
                    int index = 0;
                    Native.QuadripoleRange* ptr = (Native.QuadripoleRange*)(DevicePointer + 136);
                    byte* record = *(byte**)ptr;
                    byte* end = *(byte**)((byte*)ptr + 4);
                    // The scan compares the first four ints of each 28-byte record to A, B, M and
                    // N. With records (1,2,3,4) and (1,2,5,6), idA 1, idB 2 and pair (5,6), it
                    // stops at index 1.
                    while (record != end && (*(int*)record != idA || *(int*)(record + 4) != idB || *(int*)(record + 8) != current.Item1 || *(int*)(record + 12) != current.Item2))
                    {
                        // index ends as the position of the matching record and is passed on as
                        // the quadripole id.
                        index++;
                        record += 28;
                    }

                    // A pair with no match adds nothing, so the result can be shorter than
                    // listIdMn. Only the first matching record is used, and a repeated pair is
                    // added twice.
                    if (record != end)
                    {
                        // Disposition and grid are fetched again for every match and passed on to
                        // the conversion.
                        ElectrodeDisposition electrodeDisposition = electretomo960_Sequence_EDisposition(DevicePointer);
                        TGrid* grid = (TGrid*)(DevicePointer + 20);
                        list.Add(SequenceCLI.SeqQuadripoleToCliQuadripole(index, (Sequence.TQuadripole*)record, grid, electrodeDisposition, progress));
                    }
                }
            }

            GC.KeepAlive(this);
            return list;
        }

        public unsafe List<QuadripoleCLI> GetQuadripoles(CancelProgressCallbackCli progress, InjectionCLI injection)
        {
            List<QuadripoleCLI> list = new List<QuadripoleCLI>();
            // Goes through every pair of every inner list in injection.ListMN using the
            // injection's A and B ids. It follows the same scan and match rules as the overload
            // above.
            using (List<List<Tuple<int, int>>>.Enumerator enumerator = injection.ListMN.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    List<Tuple<int, int>> current = enumerator.Current;
                    int itemA = injection.IdElectrodeA;
                    int itemB = injection.IdElectrodeB;
                    using (List<Tuple<int, int>>.Enumerator enumerator2 = current.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            Tuple<int, int> current2 = enumerator2.Current;
                            int index = 0;
                            Native.QuadripoleRange* ptr = (Native.QuadripoleRange*)(DevicePointer + 136);
                            byte* record = *(byte**)ptr;
                            byte* end = *(byte**)((byte*)ptr + 4);
                            while (record != end && (*(int*)record != itemA || *(int*)(record + 4) != itemB || *(int*)(record + 8) != current2.Item1 || *(int*)(record + 12) != current2.Item2))
                            {
                                index++;
                                record += 28;
                            }

                            if (record != end)
                            {
                                ElectrodeDisposition electrodeDisposition = electretomo960_Sequence_EDisposition(DevicePointer);
                                TGrid* grid = (TGrid*)(DevicePointer + 20);
                                list.Add(SequenceCLI.SeqQuadripoleToCliQuadripole(index, (Sequence.TQuadripole*)record, grid, electrodeDisposition, progress));
                            }
                        }
                    }
                }
            }

            GC.KeepAlive(this);
            return list;
        }
    }
}
