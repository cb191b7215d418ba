using UnityEngine;
using System.Runtime.InteropServices;
using System;
public class LanguageManager
{
    [DllImport("__Internal")]
	private  static extern IntPtr DeviceUtils_GetLanguageCode();
    public LanguageManager()
    {
    }
	 public static string GetDeviceLanguage()  {
            string deviceLanguage = "zh-Hant";
            Debug.Log("-----------------------------tolower:" + deviceLanguage);

#if UNITY_ANDROID
			// Android device
			using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					deviceLanguage = currentActivity.Call<string>("getDeviceLanguage");
				}
			}
#endif

            if (string.IsNullOrEmpty(deviceLanguage))
                deviceLanguage = "en";
            deviceLanguage = deviceLanguage.Replace('_', '-').ToLower();


            if (deviceLanguage == "zh-cn"
            || deviceLanguage == "zh-chs"
            || deviceLanguage == "zh-sg"
            || deviceLanguage == "zh-hans"
            || deviceLanguage == "zh-hans-cn"
            || deviceLanguage == "chineses"
            || deviceLanguage == "zh"
            )
                deviceLanguage = "Chinese";
            else if
              (deviceLanguage == "zh-mo"
            || deviceLanguage == "zh-hk"
            || deviceLanguage == "zh-tw"
            || deviceLanguage == "zh-cht"
            || deviceLanguage == "zh-hant"
            || deviceLanguage == "zh-hant-hk"
            || deviceLanguage == "zh-hant-tw"
            || deviceLanguage == "zh-hant-mo"
            || deviceLanguage == "zh-hant-cn"
            || deviceLanguage == "chinese"
            )
                deviceLanguage = "Chinese";
            else if
              (deviceLanguage == "arabic"
            || deviceLanguage == "ar"
            || deviceLanguage == "ar-cn"
            || deviceLanguage == "ara"
            || deviceLanguage == "ar-ae"
            || deviceLanguage == "ar-bh"
            || deviceLanguage == "ar-dz"
            || deviceLanguage == "ar-eg"
            || deviceLanguage == "ar-iq"
            )
                deviceLanguage = "Arabic";
            else if
            (deviceLanguage == "france"
            || deviceLanguage == "fr"
            || deviceLanguage == "fr-cn"
            || deviceLanguage == "fre"
            || deviceLanguage == "fr-be"
            || deviceLanguage == "fr-ca"
            || deviceLanguage == "fr-ch"
            || deviceLanguage == "fr-fr"
            || deviceLanguage == "fr-lu"
            )
                deviceLanguage = "France";
            else if
            (deviceLanguage == "german"
            || deviceLanguage == "de"
            || deviceLanguage == "de-cn"
            || deviceLanguage == "deu"
            || deviceLanguage == "de-at"
            || deviceLanguage == "de-ch"
            || deviceLanguage == "de-de"
            || deviceLanguage == "de-li"
            || deviceLanguage == "de-lu"
            )
                deviceLanguage = "German";
            else if
            (deviceLanguage == "indian"
            || deviceLanguage == "id"
            || deviceLanguage == "id-cn"
            || deviceLanguage == "hin"
            )
                deviceLanguage = "Indian";
            else if
            (deviceLanguage == "italian"
            || deviceLanguage == "it"
            || deviceLanguage == "it-cn"
            || deviceLanguage == "ita"
            || deviceLanguage == "it-ch"
            )
                deviceLanguage = "Italian";
            else if
            (deviceLanguage == "japanese"
            || deviceLanguage == "ja"
            || deviceLanguage == "ja-cn"
            || deviceLanguage == "jan"
            )
                deviceLanguage = "Japanese";
            else if
            (deviceLanguage == "korean"
            || deviceLanguage == "ko"
            || deviceLanguage == "ko-cn"
            || deviceLanguage == "ko-kp"
            || deviceLanguage == "ko-kr"
            || deviceLanguage == "kor"
            )
                deviceLanguage = "Korean";
            else if (deviceLanguage == "portuguese"
            || deviceLanguage == "pt"
            || deviceLanguage == "pt-cn"
            || deviceLanguage == "pt-br"
            || deviceLanguage == "por"
            || deviceLanguage == "pt-br"
            )
                deviceLanguage = "Portuguese";
            else if
            (deviceLanguage == "russian"
            || deviceLanguage == "ru"
            || deviceLanguage == "ru-cn"
            || deviceLanguage == "koi8_r"
            )
                deviceLanguage = "Russian";
            else if
            (deviceLanguage == "spanish"
            || deviceLanguage == "es"
            || deviceLanguage == "es-cn"
            || deviceLanguage == "es-es"
            || deviceLanguage == "es-mx"
            || deviceLanguage == "es-hn"
            )
                deviceLanguage = "Spanish";
            else if
            (deviceLanguage == "swedish"
            || deviceLanguage == "sv"
            || deviceLanguage == "sv-cn"
            || deviceLanguage == "sv-fi"
            || deviceLanguage == "swe"
            )
                deviceLanguage = "Swedish";
            else if
             (deviceLanguage == "thai"
            || deviceLanguage == "th"
            || deviceLanguage == "th-cn"
            || deviceLanguage == "tha"
            )
                deviceLanguage = "Thai";
            else if
            (deviceLanguage == "vetnam"
            || deviceLanguage == "vi"
            || deviceLanguage == "vi-cn"
            || deviceLanguage == "vie"
            )
                deviceLanguage = "Vetnam";
            else if
            (deviceLanguage == "en"
            || deviceLanguage == "en-cn"
            || deviceLanguage == "eng"
            || deviceLanguage == "en-au"
            || deviceLanguage == "en-bz"
            || deviceLanguage == "en-ca"
            || deviceLanguage == "en-gb"
            || deviceLanguage == "en-ie"
            || deviceLanguage == "en-jm"
            || deviceLanguage == "en-nz"
            || deviceLanguage == "en-us"
            || deviceLanguage == "en-za"
            )
                deviceLanguage = "English";
            else {
                deviceLanguage = "English";
            }
            return deviceLanguage;
        }
}
