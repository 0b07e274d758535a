// Stand-in for the Facebook SDK example scenes (not available here): the base of an example menu. Its
// OnGUI draws the menu's controls (GetGui); the status and the last response are printed when they
// change, as nothing is drawn here.
using System;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        private string status = "Ready";

        public string Status
        {
            get
            {
                return status;
            }
            protected set
            {
                if (value != status)
                {
                    status = value;
                    Console.Out.WriteLine("[facebook] status " + value);
                }
            }
        }

        private string LastResponse { get; set; } = string.Empty;

        protected abstract void GetGui();

        protected void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error - Check log for details";
                LastResponse = "Error Response: " + result.Error;
            }
            else
            {
                Status = "Success - Check log for details";
                LastResponse = "Success Response: " + result.RawResult;
            }

            LogView.AddLog(LastResponse);
        }
    }
}
