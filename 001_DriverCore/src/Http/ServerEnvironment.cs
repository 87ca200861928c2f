using System;
using Microsoft.FSharp.Core;

namespace Driver.Core.Http
{
    /// <summary>
    /// The depot server a request goes to. Its URL comes from the setting DEPOT_SERVER_URL when set,
    /// else the server URL the app names for its country.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ServerEnvironment : IEquatable<ServerEnvironment>, System.Collections.IStructuralEquatable, IComparable<ServerEnvironment>, IComparable, System.Collections.IStructuralComparable
    {
        public static class Tags
        {
            public const int Apac = 0;
        }

        ServerEnvironment(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static ServerEnvironment Apac { get; } = new ServerEnvironment(Tags.Apac);

        public bool IsApac => Tag == Tags.Apac;

        public string Url => Environment.GetEnvironmentVariable("DEPOT_SERVER_URL") is string url && url.Length > 0
            ? (url.EndsWith("/") ? url : url + "/")
            : "https://api.apac.example/DriverNz/";

        /// <summary>
        /// An outside server's URL (a geocoder): with DEPOT_SERVER_URL set, the path on that server
        /// instead.
        /// </summary>
        public static string outsideServerUrl(string url, string path) =>
            Environment.GetEnvironmentVariable("DEPOT_SERVER_URL") is string depot && depot.Length > 0
                ? (depot.EndsWith("/") ? depot : depot + "/") + path
                : url;

        public int CompareTo(ServerEnvironment obj) => obj == null ? 1 : Tag.CompareTo(obj.Tag);

        public int CompareTo(object obj) => CompareTo((ServerEnvironment)obj);

        public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((ServerEnvironment)obj);

        public bool Equals(ServerEnvironment obj) => obj != null && Tag == obj.Tag;

        public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as ServerEnvironment);

        public override bool Equals(object obj) => Equals(obj as ServerEnvironment);

        public int GetHashCode(System.Collections.IEqualityComparer comp) => Tag;

        public override int GetHashCode() => Tag;

        public override string ToString() => "Apac";
    }
}
