// Stand-in for WMI's System.Management, which Mono lacks (its own throws NotImplementedException).
// Only the members that Common.Util calls, with their signatures, so that Common.dll binds to it
// when it lies beside the program. It computes nothing: it serves the instances listed in the
// text file that the environment variable WMI_DATA names, one "Win32_Class.Property=value" a
// line; a property that the current instance already has starts the next instance.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace System.Management
{
    public class ManagementBaseObject : Component
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return Properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementBaseObject> instances = new List<ManagementBaseObject>();
            foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable("WMI_DATA")))
            {
                int dot = line.IndexOf('.');
                int equals = line.IndexOf('=');
                if (dot < 0 || equals < dot || line.Substring(0, dot) != path)
                    continue;
                string name = line.Substring(dot + 1, equals - dot - 1);
                if (instances.Count == 0 || instances[instances.Count - 1].Properties.ContainsKey(name))
                    instances.Add(new ManagementObject());
                instances[instances.Count - 1].Properties[name] = line.Substring(equals + 1);
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementBaseObject> instances;

        internal ManagementObjectCollection(List<ManagementBaseObject> instances)
        {
            this.instances = instances;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(instances.GetEnumerator());
        }

        public class ManagementObjectEnumerator : IDisposable
        {
            private List<ManagementBaseObject>.Enumerator inner;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator inner)
            {
                this.inner = inner;
            }

            public ManagementBaseObject Current
            {
                get { return inner.Current; }
            }

            public bool MoveNext()
            {
                return inner.MoveNext();
            }

            public void Dispose()
            {
            }
        }
    }
}
