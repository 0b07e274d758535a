/*
 * Shows two remote-config debug values in UI text at Start and holds private methods that read
 * keys through RVAccess and log each RVData conversion. Where no active remote value applies, each
 * result is its default string parsed by RVData.
 */
using RV;
using UnityEngine;
using UnityEngine.UI;

public class RVDataTest : MonoBehaviour
{
    [SerializeField] private Text text1;
    [SerializeField] private Text text2;

    public void Start()
    {
        // RVPlugin must have initialized first; otherwise both reads log an error and show their
        // defaults.
        text1.text = RV.RV.DebugTestValue1;
        text2.text = RV.RV.DebugTestValue2;
    }

    // Tests

    private void CallingConstructorWithNullParametersTest()
    {
        // A null default becomes empty inside RVData, so unless remote config supplies a parsable
        // value, the conversions below end at false or 0.
        RVData x = RVAccess.GetValue("x", null);
        RVData y = RVAccess.GetValue(null, "x");
        RVData z = RVAccess.GetValue(null, null);

        string vs = x; // string
        bool vb = x;
        long vl = x;
        double vd = x;
        int vi = x;
        float vf = x;

        ("String" + vs).DebugLog("JBTEST");
        ("Bool" + vb.ToString()).DebugLog("JBTEST");
        ("Long" + vl.ToString()).DebugLog("JBTEST");
        ("Double" + vd.ToString()).DebugLog("JBTEST");
        ("Int" + vi.ToString()).DebugLog("JBTEST");
        ("Float" + vf.ToString()).DebugLog("JBTEST");

    }

    private void ImplicitlyCastingToTypes()
    {
        string vs1 = RVAccess.GetValue("itWillBeIgnoredAnyway", "testValue");

        bool vb1 = RVAccess.GetValue("xx", "true");
        bool vb2 = RVAccess.GetValue("xx", "false");
        // Convert.ToBoolean ignores case, so these four give true, false, true, false.
        bool vb3 = RVAccess.GetValue("xx", "True");
        bool vb4 = RVAccess.GetValue("xx", "False");

        // Larger than the int range but within long, so it parses unchanged.
        long vl1 = RVAccess.GetValue("xx", "4294967296");
        long vl2 = RVAccess.GetValue("xx", "1");
        long vl3 = RVAccess.GetValue("xx", "-555555");

        double vd1 = RVAccess.GetValue("xx", "42.94967296");
        double vd2 = RVAccess.GetValue("xx", "1.00000009");
        double vd3 = RVAccess.GetValue("xx", "-55.55556");

        int vi1 = RVAccess.GetValue("xx", "42");
        int vi2 = RVAccess.GetValue("xx", "-15");
        // Whole-number parsing rejects decimals: "-55.55556" fails, the identical default fails
        // again, and the result is 0; "12.34" ends the same way.
        int vi3 = RVAccess.GetValue("xx", "-55.55556");
        int vi4 = RVAccess.GetValue("xx", "12.34");

        // Parsed as double with the invariant culture and narrowed to float, so trailing digits
        // are lost.
        float vf1 = RVAccess.GetValue("xx", "42.94967296");
        float vf2 = RVAccess.GetValue("xx", "1.009");
        float vf3 = RVAccess.GetValue("xx", "-55.55556");

        ("String " + vs1).DebugLog("JBTEST");

        ("b1 " + vb1.ToString()).DebugLog("JBTEST");
        ("b2 " + vb2.ToString()).DebugLog("JBTEST");
        ("b3 " + vb3.ToString()).DebugLog("JBTEST");
        ("b4 " + vb4.ToString()).DebugLog("JBTEST");

        ("l1 " + vl1.ToString()).DebugLog("JBTEST");
        ("l2 " + vl2.ToString()).DebugLog("JBTEST");
        ("l3 " + vl3.ToString()).DebugLog("JBTEST");

        ("d1 " + vd1.ToString()).DebugLog("JBTEST");
        ("d2 " + vd2.ToString()).DebugLog("JBTEST");
        ("d3 " + vd3.ToString()).DebugLog("JBTEST");

        ("i1 " + vi1.ToString()).DebugLog("JBTEST");
        ("i2 " + vi2.ToString()).DebugLog("JBTEST");
        ("i3 " + vi3.ToString()).DebugLog("JBTEST");
        ("i4 " + vi4.ToString()).DebugLog("JBTEST");

        ("f1 " + vf1.ToString()).DebugLog("JBTEST");
        ("f2 " + vf2.ToString()).DebugLog("JBTEST");
        ("f3 " + vf3.ToString()).DebugLog("JBTEST");
    }
}
