/*
 * Plain data holder classes with public fields and no behaviour. Each holds one parameter record:
 * an id, status flags and value ranges. GAIN_INFO2 and _3D_PARAMETER2 share the same max, min,
 * center, current and step layout, while GAIN_INFO holds its range as ints.
 */
namespace PJData
{
  using System.Runtime.CompilerServices;
  public class GAIN_INFO2
  {
    public byte Id;
    public byte SubCat;
    public byte Status;
    /// <summary>
    /// The range and step fields are 16-bit shorts, so only values from -32768 to 32767 fit, unlike
    /// the int fields of GAIN_INFO.
    /// </summary>
    public short MaxVal;
    public short MinVal;
    public short CenterVal;
    public short CurrentVal;
    public short LargeChange;
    public short SmallChange;
  }

  public class _3D_PARAMETER
  {
    public _3D_PARAM_ID Id;
    public byte CurrentVal;
    public byte Status;
  }

  public class _3D_PARAMETER2
  {
    public _3D_PARAM_ID Id;
    public byte Status;
    public short MaxVal;
    public short MinVal;
    public short CenterVal;
    public short CurrentVal;
    public short LargeChange;
    public short SmallChange;
  }

  public class LAMP_SETUP_PARAMETER
  {
    public LAMP_SETUP_ID Id;
    public int Value;
  }

  public class GAIN_INFO
  {
    public GAIN_ID ID;
    public GAIN_SUBCAT SubCat;
    public int intMax;
    public int intMin;
    public int intCurrent;
    public int intCenterAct;
    public int intCenterVal;
    public int intStatus;
	}
}
