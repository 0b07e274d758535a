using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine;

namespace SelbeDor
{
    public class CA : MonoBehaviour
    {
        public static string DEBUG_STRING = "AnalyticsDebug. ";

        public class AnalyticsCategory<Category>
        {
            public static string CategoryName => typeof(Category).Name;
        }

        public class AnalyticsAction<Action>
        {
            public static string ActionName => typeof(Action).Name;
        }

        public class AnalyticsLabel<Label>
        {
            public static string LabelName => typeof(Label).Name;

            public static void LogEvent(string categoryName, string actionName, string labelName, int value)
            {
                Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + labelName + " : " + value);
                LogAnalyticsEvent(categoryName, actionName, labelName, value);
            }

            public static void LogEvent(string categoryName, string actionName, string labelName,
                Dictionary<string, object> values)
            {
                LogAnalyticsEvent(categoryName, actionName, labelName, values);
            }

            public static void LogEvent(string categoryName, string actionName)
            {
                LogEvent(categoryName, actionName, LabelName, 0);
            }

            public static void LogEvent(string categoryName, string actionName, string labelName)
            {
                LogEvent(categoryName, actionName, labelName, 0);
            }

            protected static void LogTransaction(float estimatedIncome)
            {
                LogAnalyticsTransaction(estimatedIncome);
            }
        }

        public class AnalyticsLabelCustom
        {
            public static void LogEvent(string categoryName, string actionName, string labelName, int value)
            {
                Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + labelName + " : " + value);
                LogAnalyticsEvent(categoryName, actionName, labelName, value);
            }

            public static void LogEvent(string categoryName, string actionName, string labelName)
            {
                LogEvent(categoryName, actionName, labelName, 0);
            }
        }


        private static bool analyticsEnabled =>
            DBs.BuildSettingsDB.FirebaseEnabled && !PlatformRecognition.IsAppleTV;

        public static string GetAnalyticsOrder(int i)
        {
            return string.Format("{0:00}", i);
        }

        private void Awake()
        {
            FacebookAnalyticsActivate();
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus)
                FacebookAnalyticsActivate();
        }

        private void FacebookAnalyticsActivate()
        {
            if (!FB.IsInitialized)
                FB.Init(() => { FB.ActivateApp(); });
            else
                FB.ActivateApp();
        }

        public static void StartSession()
        {
        }

        public static void DispatchHits()
        {
        }

        static Dictionary<string, object> GetStandardParameters(string categoryName, string actionName, string labelName)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("ca1_categoryName", categoryName);
            parameters.Add("ca2_actionName", actionName);
            parameters.Add("ca3_labelName", labelName);
            return parameters;
        }

        static Dictionary<string, object> GetStandardParametersWithSingleValue(string categoryName, string actionName,
            string labelName, int value)
        {
            var parameters = GetStandardParameters(categoryName, actionName, labelName);
            parameters.Add("ca4_eValue", value);
            return parameters;
        }


        static void LogAnalyticsEvent(string categoryName, string actionName, string labelName)
        {
            var parameters = GetStandardParameters(categoryName, actionName, labelName);
            LogAnalyticsEvent(parameters);
        }

        static void LogAnalyticsEvent(string categoryName, string actionName, string labelName, int value)
        {
            var parameters = GetStandardParametersWithSingleValue(categoryName, actionName, labelName, value);
            LogAnalyticsEvent(parameters);
        }

        static void LogAnalyticsEvent(string categoryName, string actionName, string labelName,
            Dictionary<string, object> additionalParameters = null)
        {
            var parameters = GetStandardParameters(categoryName, actionName, labelName);
            var standardKeySuffix = parameters.Count + 1;
            foreach (var additionalParameter in additionalParameters)
            {
                parameters.Add(string.Format("ca{0}_{1}", standardKeySuffix, additionalParameter.Key),
                    System.Convert.ToString(additionalParameter.Value, System.Globalization.CultureInfo.InvariantCulture));
                standardKeySuffix++;
            }

            LogAnalyticsEvent(parameters);
        }

        static void LogAnalyticsEvent(Dictionary<string, object> parameters)
        {
            if (analyticsEnabled && PlatformRecognition.IsAndroidDevice)
            {
                try
                {
#if !UNITY_EDITOR
                    var parametersFB = new Dictionary<string, object>(parameters);
                    if (parametersFB.ContainsKey("ca1_categoryName"))
                    {
                        var categoryName = parametersFB["ca1_categoryName"].ToString();
                        parametersFB.Remove("ca1_categoryName");

                        FB.LogAppEvent(categoryName, null, parametersFB);
                    }
#endif

                    FirebaseAnalytics.LogEvent("crimsonEvent", GetFirebaseParameters(parameters));
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Firebase catched error:::" + ex.Message);
                }
            }
        }

        static void LogAnalyticsTransaction(float estimatedIncome)
        {
            try
            {
                var parameters = new Dictionary<string, object>
                {
                    {FirebaseAnalytics.ParameterValue, System.Convert.ToDouble(estimatedIncome)},
                    {FirebaseAnalytics.ParameterCurrency, "USD"}
                };
#if !UNITY_EDITOR
                FB.LogPurchase(estimatedIncome, "USD", null);
#endif
                FirebaseAnalytics.LogEvent("ecommerce_purchase", GetFirebaseParameters(parameters));
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Firebase catched error:::" + ex.Message);
            }
        }

        static Parameter[] GetFirebaseParameters(Dictionary<string, object> parameters)
        {
            var firebaseParameters = new Parameter[parameters.Count];
            int i = 0;
            foreach (var parameter in parameters)
            {
                firebaseParameters[i] = new Parameter(parameter.Key, System.Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture));
                i++;
            }

            return firebaseParameters;
        }
    }
}
