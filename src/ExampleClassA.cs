/*
 * Shows how a PlayerDataSerializable subclass maps each field to a short JSON key: property
 * setters report changes through OnDataChanged, GetDataToCloud writes every field with
 * AddToContainer, and ReadCloudData reads each back with Get, passing the current value as the
 * fallback. Nested serializable objects and PlayerDataList fields use the same calls as plain ints
 * and strings.
 */
using SimpleJSON;

[System.Serializable]
public class ExampleClassA : PlayerDataSerializable
{
	#region API items
	private int b;
	private PlayerDataList<ExampleClassB> d;
	private string c = "empty";
	private string e = "empty";
	private PlayerDataList<int> f;
	
	private ExampleClassB g = new ExampleClassB();
	#endregion
	
	#region Constructors
	
	public ExampleClassA() { }

	public ExampleClassA(JSONNode node, string key) : base(node, key)	{ }
	#endregion
	
	#region Properties
	public int B
	{
		get { return b; }
		set
		{
			b = value;
			OnDataChanged("b", b);
		}
	}

	public string C
	{
		get { return c; }
		set
		{
			c = value;
			OnDataChanged("c", this.C);
		}
	}

	public PlayerDataList<ExampleClassB> D
	{
		get { return d; }
		set
		{
			d = value;
			OnDataChanged("d", d);
		}
	}

	public string E
	{
		get { return e; }
		set
		{
			e = value;
			OnDataChanged("e", e);
		}
	}

	public PlayerDataList<int> F
	{
		get { return f; }
		set
		{
			f = value;
			OnDataChanged("f", f);
		}
	}
	
	public ExampleClassB G
	{
		get { return g; }
		set
		{
			g = value;
			OnDataChanged("g", g);
		}
	}
	#endregion
	
	#region methods
	protected override void InitWithDefaults()
	{
		// Defaults go through the setters, so each one also reports OnDataChanged; D starts with
		// two items whose B values are 0 and 1.
		B = 0;
		C = "empty";
		E = "empty";
		D = new PlayerDataList<ExampleClassB>();
		D.Add(new ExampleClassB());
		D.Add(new ExampleClassB());
		D[0].B = 0;
		D[1].B = 1;
		F = new PlayerDataList<int>();
		G = new ExampleClassB();
	}
	
	protected override void GetDataToCloud()
	{
		AddToContainer("b", b);
		AddToContainer("c", c);
		AddToContainer("d", d);
		AddToContainer("e", e);
		AddToContainer("f", f);
		AddToContainer("g", g);
	}

	protected override void ReadCloudData()
	{
		b = Get("b", b);
		c = Get("c", c);
		d = Get("d", d);
		e = Get("e", e);
		f = Get("f", f);
		g = Get("g", g);
	}
	#endregion
}
