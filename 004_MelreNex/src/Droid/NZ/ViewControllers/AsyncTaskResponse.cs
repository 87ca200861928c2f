/*
 * Wraps a value of any type in a Java object for Java-typed APIs.
 */
using System;
using Java.Lang;

namespace MelreNex.Droid.NZ.ViewControllers
{
    public class AsyncTaskResponse<T> : Java.Lang.Object
    {
        public T Data { get; set; }

        public AsyncTaskResponse(T data)
        {
            Data = data;
        }
    }
}
