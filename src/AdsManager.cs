public class AdsManager
{
    public enum AdType
    {
        Admob
    }
}
