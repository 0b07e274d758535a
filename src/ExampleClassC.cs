/*
 * The innermost serializable record, holding a bool and an int under the keys a and b; its setters
 * report each change through OnDataChanged.
 */
using SimpleJSON;

public class ExampleClassC : PlayerDataSerializable
{
    #region API items
    private bool a = false;
	private int b = -1;
    #endregion
    
    #region Constructors
    public ExampleClassC()
    {
        
    }

    public ExampleClassC(JSONNode node, string key) : base(node, key)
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
    #endregion
    
    #region methods
    /// <summary>
    /// Defaults are assigned to the fields directly, so unlike the property setters they report no
    /// OnDataChanged.
    /// </summary>
    protected override void InitWithDefaults()
    {
	    a = false;
	    b = 0;
    }
    
    protected override void GetDataToCloud()
    {
	    AddToContainer("a", a);
	    AddToContainer("b", b);
    }
    
    protected override void ReadCloudData()
    {
	    a = Get("a", a);
	    b = Get("b", b);
    }
    #endregion
}
