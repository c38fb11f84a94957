// Stand-in for UnityEngine's AndroidJavaClass/AndroidJavaObject, which stand for the phone and its
// ad SDK: a call is printed and does nothing else. No ad ever calls back by itself; a reward comes
// only as SendMessage("AdSuccessCallBack", "<n>") to the AndroidObj object, sent by a test.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("AndroidJavaObject.Call(" + string.Join(", ", new object[] { methodName }.Concat(args)) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
