namespace Screen
{
    /// <summary>
    /// 显示类型; rows saved without one read as 不指定.
    /// </summary>
    public enum enumShowType
    {
        不指定 = 0,
    }

    /// <summary>
    /// 指定条件; rows saved without one read as 无条件.
    /// </summary>
    public enum enumSpecifiedCondition
    {
        无条件 = 0,
    }

    /// <summary>
    /// Row content; the numbers are the values GridModel.ContentTypeArr stores.
    /// </summary>
    public enum enumContentType
    {
        自定义区域 = 2,
        文字内容 = 100,
    }

    public enum enumLedCMD
    {
        显示剩余车位,
        显示时间,
    }
}
