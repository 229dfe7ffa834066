namespace anysdk
{
    /// <summary>
    /// 工具条停靠位置
    /// </summary>
    public enum AnySDKToolBarPlaceEnum
    {
        kToolBarTopLeft = 1,
        kToolBarTopRight = 2,
        kToolBarTopLeftMid = 3,
        kToolBarTopRightMid = 4,
        kToolBarTopBottomLeft = 5,
        kToolBarTopBottomRight = 6,
        /// <summary>
        /// -1 lies outside the placement range 1 to 6.
        /// </summary>
        kUnkown = -1
    }

    /// <summary>
    ///  广告类型： widget类, 插屏, 应用墙, 积分墙
    /// </summary>
    public enum AnySDKAdsTypeEnum
    {
        /// <summary>
        /// Implicit values 0 to 3 follow declaration order, so reordering renumbers each type.
        /// </summary>
        AD_TYPE_BANNER,        //Widget类型广告条
        AD_TYPE_FULLSCREEN,    //插屏
        AD_TYPE_MOREAPP,       //应用墙
        AD_TYPE_OFFERWALL,     //积分墙
    }
}
