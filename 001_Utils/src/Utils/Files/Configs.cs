namespace Utils.Files
{
    /// <summary>
    /// 配置文件的根结点，配置文件不存在时XmlConfig按它写出空文件
    /// </summary>
    public class Configs
    {
    }
}
