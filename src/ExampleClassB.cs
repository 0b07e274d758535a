/*
 * A serializable record with a flag, a number and a nested ExampleClassC, written and read under
 * the keys a, b and c with the same AddToContainer and Get pattern.
 */
using SimpleJSON;
using UnityEngine;

public class ExampleClassB : PlayerDataSerializable
{    
	#region API items
	private bool a = false;
	private int b = -1;
	private ExampleClassC c = new ExampleClassC();
	#endregion
    
	#region Constructors
	public ExampleClassB()
	{
	    
	}

    public ExampleClassB(JSONNode node, string key) : base(node, key)
    {
    }
    #endregion
    
    #region Properties
    public bool A
    {
        get { return a; }
	    set
	    {
		    a = value;
		    OnDataChanged("a", a);
	    }
    }
    
    public int B
    {
        get { return b; }
	    set
	    {
		    b = value;
		    OnDataChanged("b", b);
	    }
    }
    
    public ExampleClassC C
    {
        get { return c; }
	    set
	    {
		    c = value;
		    OnDataChanged("c", c);
	    }
    }
    #endregion
    
    #region methods
    protected override void InitWithDefaults()
    {
	    a = false;
	    b = 0;
	    c = new ExampleClassC();
	    // The nested object's B becomes a random int from 0 to 99, because Random.Range with int
	    // bounds excludes the upper bound.
	    c.B = Random.Range(0, 100);
    }
    
    protected override void GetDataToCloud()
    {
	    AddToContainer("a", a);
	    AddToContainer("b", b);
	    AddToContainer("c", c);
    }
    
    protected override void ReadCloudData()
    {
	    a = Get("a", a);
	    b = Get("b", b);
	    c = Get("c", c);
    }
    #endregion
}
