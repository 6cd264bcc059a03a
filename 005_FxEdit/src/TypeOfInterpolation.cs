namespace FxEdit
{
    /// <summary>
    /// Возможные типы аппроксимации таблицы двухкомпонентных данных ПСМ/ПЧХ
    /// </summary>
    public enum TypeOfInterpolation
    {
        /// <summary>
        /// Акимы Сплайн - кубический
        /// </summary>
        AkimaSpline,
        /// <summary>
        /// Бинарный
        /// </summary>
        Binary,
        /// <summary>
        /// кубический сплайн
        /// </summary>
        CubicSpline,
        /// <summary>
        /// Аппроксимация полиномом
        /// </summary>
        EquidistantPolynomial,
        /// <summary>
        /// Чебишева I типа
        /// </summary>
        ChebyshevFirstKind,
        /// <summary>
        /// Чебишева II типа 
        /// </summary>
        ChebyshevSecondKind,
        /// <summary>
        /// Линейный сплайн 
        /// </summary>
        LinearSpline,
        /// <summary>
        /// Сплайн - натуральный кубический
        /// </summary>
        NaturalCubicSpline,
        /// <summary>
        /// Полиномиальная регрессия
        /// </summary>
        Polynomial,
        /// <summary>
        /// Рациональная
        /// </summary>
        Rational
    }

}
