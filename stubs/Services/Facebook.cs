// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB); not the real SDK. Login always answers signed in; nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        static FB()
        {
            Engine.OnReset += () => IsInitialized = false;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // This answers signed in at once, with no dialog and whatever the permissions. The
            // real SDK opens a login flow and can report an error or a cancel.
            if (callback != null) callback(new Result("{\"logged_in\":true}"));
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            // This only prints, and no share dialog opens.
            Debug.Log("Facebook share: " + contentURL + " \"" + contentTitle + "\"");
            if (callback != null) callback(new Result("{\"posted\":true}"));
        }

        class Result : ILoginResult, IShareResult
        {
            public Result(string raw)
            {
                RawResult = raw;
            }

            public string Error
            {
                get { return null; }
            }

            public bool Cancelled
            {
                get { return false; }
            }

            public string RawResult { get; private set; }

            public override string ToString()
            {
                return RawResult;
            }
        }
    }
}
