/*
 * Converts an F# list of name-value tuples into Segment properties.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Segment.Model;

namespace Driver.Core {
    public static class SegmentTrackMessageBuilderModule {
        public static Properties toSegmentProperties<T>(FSharpList<Tuple<string, T>> list) {
            var props = new Properties();
            // Pairs are added in list order, and an empty list yields empty properties.
            ListModule.Iterate(FuncConvert.FromAction<Tuple<string, T>>(keyValue => props.Add(keyValue.Item1, keyValue.Item2)), list);
            return props;
        }
    }
}
