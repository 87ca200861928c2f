using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Driver.Core
{
    /// <summary>
    /// The rest of VehicleHubo's structural comparison, equality and hash, field by field in
    /// declaration order after the fields VehicleHubo compares itself.
    /// </summary>
    internal static class VehicleHuboComparison
    {
        internal static readonly VehicleHuboFields Instance = new VehicleHuboFields();

        internal sealed class VehicleHuboFields
        {
            /// <summary>
            /// The order of this array is the comparison order after the fields VehicleHubo
            /// compares itself. Reordering it changes how hubos sort.
            /// </summary>
            static object[] rest(VehicleHubo h) =>
                new object[] { h.huboType, h.id, h.lastModified, h.machine, h.ownerName, h.reading, h.ruchoRequired, h.serialNumber };

            internal int Compare(VehicleHubo x, VehicleHubo y, Unit _) => CompareWith(LanguagePrimitives.GenericComparer, x, y, null);

            internal int CompareWith(IComparer comp, VehicleHubo x, VehicleHubo y, Unit _)
            {
                object[] a = rest(x), b = rest(y);
                for (int i = 0; i < a.Length; i++)
                {
                    // Strings are compared ordinally, not by culture. A null on the left sorts
                    // before any non-null value; a null on the right goes to comp.
                    int num = a[i] is string s ? string.CompareOrdinal(s, (string)b[i]) : a[i] == null ? (b[i] == null ? 0 : -1) : comp.Compare(a[i], b[i]);
                    if (num != 0)
                        return num;
                }
                return 0;
            }

            internal int HashWith(IEqualityComparer comp, VehicleHubo x, Unit _)
            {
                int hash = 0;
                // The hash also folds in active and created ahead of the rest, so those two fields
                // affect the hash as well.
                foreach (var value in new object[] { x.active, x.created }.Concat(rest(x)))
                    hash = -1640531527 + ((value == null ? 0 : comp.GetHashCode(value)) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            internal bool EqualsWith(VehicleHubo x, VehicleHubo y, IEqualityComparer comp, Unit _) =>
                comp.Equals(x.created, y.created) && EqualsRest(x, y, null);

            internal bool EqualsRest(VehicleHubo x, VehicleHubo y, Unit _)
            {
                object[] a = rest(x), b = rest(y);
                for (int i = 0; i < a.Length; i++)
                    if (!Equals(a[i], b[i]))
                        return false;
                return true;
            }
        }
    }
}
