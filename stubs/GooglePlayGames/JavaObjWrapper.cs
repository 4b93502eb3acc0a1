// Stand-in for the Play Games Java bridge (Com.Google.Developers.JavaObjWrapper and the Common.Api types): there is no
// Java VM, so a new instance keeps its class name and arguments and gets a handle of its own.
using System;
using System.Threading;

namespace Com.Google.Developers
{
    public class JavaObjWrapper
    {
        static long handles;

        public IntPtr RawObject { get; private set; }
        public string ClassName { get; private set; }
        public object[] Arguments { get; private set; }

        public JavaObjWrapper() { }

        public JavaObjWrapper(IntPtr rawObject) { RawObject = rawObject; }

        public void CreateInstance(string className, params object[] args)
        {
            ClassName = className;
            Arguments = args;
            RawObject = new IntPtr(Interlocked.Increment(ref handles));
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result { }

    public class GoogleApiClient { }
}
