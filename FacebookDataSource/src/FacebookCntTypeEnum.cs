/*
 * Numeric codes for three content kinds the data source tells apart.
 */
namespace FacebookDataSource
{
    enum FacebookCntTypeEnum
    {
        UserFolder = 0,
        Gallery = 1,
        FriendsHub = 2
    }
}
