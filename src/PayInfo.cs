/// <summary>
/// Payload for a payment confirmation. The meaning of the value fields depends on item.
/// </summary>
public class PayInfo
{
	public uint value1;

	public uint value2;

	public uint value3;

	public string value4;

	public byte[] value5;

	public int money1;

	public int money2;

	public string msg;

	public PayType type;

	public PayTypeItem item;
}
