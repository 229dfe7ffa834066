/*
 * Static helpers for hex colour strings, time formatting, cost-per-minute rounding and URL
 * encoding, plus shared constants such as MAXCARPOINT, which scales car point bars.
 */
using UnityEngine;
using System;
public class Util
{
	public static UnityEngine.Vector3 CarYOffset = new Vector3(0,0.4f,0);//
	public static bool useLowShader = false;
	public static Color StrToColor(string cStr)
    {
        Color nColor = Color.black;
        if (cStr.Length < 6)
        {
            // Short hex strings are padded on the left, so "FF" becomes "0000FF", pure blue;
            // characters past the sixth are ignored.
            int tempNum = 6 - cStr.Length;
            for (int i = 0; i < tempNum; i++)
            {
                cStr = "0" + cStr;//补0
            }
        }
        nColor.r = System.Convert.ToInt32(cStr.Substring(0, 2), 16) / 255f;
        nColor.g = System.Convert.ToInt32(cStr.Substring(2, 2), 16) / 255f;
        nColor.b = System.Convert.ToInt32(cStr.Substring(4, 2), 16) / 255f;
        return nColor;
    }
    public static string ColorToStr(Color c)
	{        
		string word = string.Empty;
		word += ((int)(c.r*255)).ToString("X2");
		word += ((int)(c.g*255)).ToString("X2");
		word += ((int)(c.b*255)).ToString("X2");
	       
		return word;
	}
	
	public static string TimeToStr(int time)
	{
		// Whole days are folded into hours: 90061 s is one day plus 3661 s, giving 24 + 1 hours
		// and 25:01:01.
		int addH = time / 86400 * 24;
		int h = time % 86400 / 3600 + addH;
		int m = time % 3600 / 60;
		int s = time % 60;
		
		string str = string.Empty;	//时间
		str += h.ToString("D2") + ":";
		str += m.ToString("D2") + ":";
		str += s.ToString("D2");
		
		return str;
	}
	
	public static string TimeToChinese(int time){
		// Hours cover only the part below one day; hours and minutes are skipped when zero, while
		// seconds are always written.
		int h = time % 86400 / 3600;
		int m = time % 3600 / 60;
		int s = time % 60;
		string str = string.Empty;
		if(h > 0){
			str += h + CRConfigManager.mWords[179];	//小时
		}
		if(m > 0){
			str += m + CRConfigManager.mWords[180];	//分
		}
		str += s + CRConfigManager.mWords[181];	//秒
		return str;
	}
	public static string mTimeToStr(int time)
	{
		string str = string.Empty;	//时间
		if (time == 0)
		{
			str = "--:--:--";
		}
		else
		{
			// time is read in hundredths via MAX_N2O (100): 12345 gives 45 hundredths and 123 s,
			// shown as 02:03:45 followed by a double quote.
			int mst = time % (int)MAX_N2O;
			int endT = time / (int)MAX_N2O;
			int m = endT % 3600 / 60;
			int s = endT % 60;
			
			str += m.ToString("D2") + ":";
			str += s.ToString("D2") +":"+ mst.ToString("D2") +"\"";
			
		}
		
		return str;
	}
	public static string mTimeToYear(int time)
	{
		string str = string.Empty;	//时间

		System.DateTime startTime = System.Convert.ToDateTime("1970/01/01");
		startTime = startTime.AddSeconds(time);
		// Adds 8 hours to the Unix-second offset before reading the fields, which are not
		// zero-padded.
		startTime = startTime.AddHours(8);

		str += startTime.Year + "/" + startTime.Month + "/" + startTime.Day + "  " + startTime.Hour + ":" + startTime.Minute + ":" + startTime.Second;
		return str;
	}
	//普通升级时间计算
	public static int CountPayForTime(int nowTime,int needTime)
	{
		int totalTIME = needTime - nowTime;
		if(totalTIME<0)
			return 0;
		// Rounds remaining seconds up to whole minutes: 60 gives 1 and 61 gives 2; a remaining 0
		// gives 1, because -1 / 60 truncates to 0.
		return (totalTIME -1) / 60 + 1;
	}
	public const int MAXCARPOINT = 5000;
	public const int OIL_ADD_TIME = 1800;
	public const int OIL_ADD_PAY = 5;
	public const int MAX_N2O = 100;
	public const int N2O_ADD_PAY = 200;
	
	//Text url编码
	public static string UrlEncode(string str) 
	{ 
		System.Text.StringBuilder sb = new System.Text.StringBuilder(); 
		string tempStr = str.Trim(); 
		for (int i = 0; i < tempStr.Length; i++) 
		{ 
			string t = tempStr.Substring(i, 1); 
			if (t == " ") 
				sb.Append("%20"); 
			else 
			{ 
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(t.Trim());
				// Only characters encoding to more than one UTF-8 byte are escaped, each byte as
				// %XX; those bytes are all 0x80 or above, so each hex form has two digits, and
				// ASCII passes unchanged.
				if (bytes.Length > 1) 
				{ 
					for (int j = 0; j < bytes.Length; j++) 
					{ 
						sb.Append("%" + System.Convert.ToString(bytes[j], 16).ToUpper()); 
					} 
				} 
				else 
				{ 
					sb.Append(t); 
				} 
			} 
		} 
		return sb.ToString() + "%2A" + sb.ToString(); 
	} 
	public static uint GoldCostCD(uint seconds)
	{
		// Same ceiling to minutes as CountPayForTime, but 0 seconds gives 0.
		uint h = seconds / 60;
		uint m = seconds % 60;
		if(m > 0){
			h ++;	
		}
		return h;
	}
	
	public static string GetCnMonth(int time){
		string months = string.Empty;
		System.DateTime startTime = System.Convert.ToDateTime("1970/01/01");
		startTime = startTime.AddSeconds(time);
		startTime = startTime.AddHours(8);

		months = startTime.Month.ToString();
		return months;
	}
}
