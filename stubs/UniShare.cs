// Stand-in for UniShare, the share and sign-in service: nothing is posted; signing in always succeeds, and each
// share prints what would be posted and answers Send. UniShare.Json hands on to Newtonsoft.Json.
using UnityEngine;

namespace UniShare
{
    public enum PlatformType
    {
        SinaWeibo,
        Tencent,
        Twitter,
        Facebook
    }

    public enum ReturnType
    {
        Send
    }

    public enum WXScene
    {
        WXSceneTimeline
    }

    public class ResponseResult
    {
        public ReturnType returnType;
        public string description;
    }

    public class OpenPlatformBase
    {
        public delegate void CallBack(ResponseResult res);
        public delegate void OauthCallBack(PlatformType type, bool success);
        public event CallBack OnCallBack;
        public event OauthCallBack OnOauthCallBack;
        readonly PlatformType type;

        protected OpenPlatformBase(PlatformType type)
        {
            this.type = type;
        }

        public bool IsBinded { get; private set; }

        internal static void Restart()
        {
            SinaWeibo.instance = new SinaWeibo();
            Twitter.instance = new Twitter();
            Facebook.instance = new Facebook();
            Weixin.instance = new Weixin();
        }

        /// <summary>
        /// Answers at once, inside the call, with success; the real platforms answer only after the
        /// user has gone through their sign-in page, and may report failure.
        /// </summary>
        public void Authorize()
        {
            IsBinded = true;
            OnOauthCallBack(type, true);
        }

        public void ShareWithImage(string text, string image)
        {
            Post(text + " [image " + image + "]");
        }

        public void UploadPhoto(string text, string image)
        {
            ShareWithImage(text, image);
        }

        protected void Post(string text)
        {
            Debug.Log(type + " post: " + text);
            OnCallBack(new ResponseResult { returnType = ReturnType.Send, description = "posted to " + type });
        }
    }

    public class SinaWeibo : OpenPlatformBase
    {
        public static SinaWeibo instance = new SinaWeibo();

        internal SinaWeibo() : base(PlatformType.SinaWeibo)
        {
        }
    }

    public class Twitter : OpenPlatformBase
    {
        public static Twitter instance = new Twitter();

        internal Twitter() : base(PlatformType.Twitter)
        {
        }
    }

    public class Facebook : OpenPlatformBase
    {
        public static Facebook instance = new Facebook();

        internal Facebook() : base(PlatformType.Facebook)
        {
        }
    }

    public class Weixin : OpenPlatformBase
    {
        public static Weixin instance = new Weixin();

        internal Weixin() : base(PlatformType.Tencent)
        {
        }

        public void Share(string text, string description, string image, string url, WXScene scene)
        {
            Post(text + " " + url);
        }
    }
}

namespace UniShare.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
    }
}
