namespace PicasaDataSourceLib
{
    /// <summary>
    /// What a Picasa data source lists: one album URL, a gallery owner's albums, or community search
    /// results.
    /// </summary>
    public enum PicasaAccessMode
    {
        URL,
        COMMUNITY_SEARCH,
        USER_NAME
    }
}
