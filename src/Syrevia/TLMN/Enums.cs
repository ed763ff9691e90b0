namespace Syrevia.TLMN
{
    /// <summary>
    /// A table that has not dealt yet counts as finished, so SaveGame and PlayerDanhBai skip it.
    /// </summary>
    public enum GameState
    {
        KET_THUC,
        DANG_CHOI
    }

    /// <summary>
    /// THOI2 marks strong cards left by the last place; the NA_ values are the instant wins at the
    /// deal, stored in Player.checkAnTrang.
    /// </summary>
    public enum ThoiHang
    {
        THOI2,
        NA_2DOITHONG,
        NA_4XAMCO,
        NA_SANHRONG,
        NA_6DOI
    }

    public enum PlayerWinType
    {
        NORMAL,
        SANHRONG,
        CO_5DOITHONG,
        TUQUY2,
        CO_6DOI,
        CO_4XAMCO
    }

    public enum PlayerAffectType
    {
        NOTHING,
        NHAT,
        NHI,
        BA,
        BET,
        EARN_CASH
    }

    /// <summary>
    /// KHONG_DUOC refuses a throw, BINH_THUONG takes it plainly, and the CHAT_ values are chops.
    /// </summary>
    public enum ThrowType
    {
        KHONG_DUOC,
        BINH_THUONG,
        CHAT_2_DEN,
        CHAT_2_DO,
        CHAT_3_DOI_THONG,
        CHAT_TU_QUY,
        CHAT_4_DOI_THONG,
        CHAT_DOI_2_DEN,
        CHAT_DOI_2,
        CHAT_DOI_2_DO
    }

    public enum PairType
    {
        RAC,
        NGANG,
        DOC,
        DOI_THONG
    }

    public enum SuiteType
    {
        KHONG_BO,
        BO_NGANG,
        BO_DOC,
        DOI_THONG
    }

    /// <summary>
    /// In the order the advanced bot leads groups: small ones with a backup first, chop groups
    /// last. The first value is also the rank of a group that has not been ranked.
    /// </summary>
    public enum SuiteRank
    {
        BO_NHO_CO_BAO_KE,
        BO_NHO_KO_BAO_KE,
        BO_TB_CO_BAO_KE,
        BO_TB_KO_BAO_KE,
        BO_DUY_NHAT_10,
        BO_DUY_NHAT,
        BO_LON,
        BO_DAC_BIET
    }

    public enum CardState
    {
        IN_USER
    }
}
