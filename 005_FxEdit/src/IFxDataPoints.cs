using System;
using System.Collections.Generic;

namespace FxEdit
{
    /// <summary>
    /// Интерфейс для таблиц ПСМ/ПЧХ.
    /// </summary>
    public interface IFxDataPoints
    {
        /// <summary>
        /// Добавление опорной точки в список с проверкой условия уникальности добавляемой опорной точки.
        /// </summary>
        /// <param name="item">Опорная точка</param>
        /// <returns>Возвращает true, если существует точка в списке, иначе false.</returns>
        bool AddCusp(Cusp item);
        /// <summary>
        /// Редактирование координат опорной точки.
        /// </summary>
        /// <param name="xOld">Старая X-координата.</param>
        /// <param name="yOld">Старая Y-координата.</param>
        /// <param name="xNew">Новая X-координата.</param>
        /// <param name="yNew">Новая Y-координата.</param>
        /// <returns>True, если операция прошла успешно, false - ошибка в параметрах.</returns>
        bool EditCusp(double xOld, double yOld, double xNew, double yNew);

        /// <summary>
        /// Редактирование координат опорной точки.
        /// </summary>
        /// <param name="index">Положение в списке для поиска опорной точки для редактирования.</param>
        /// <param name="x">Новая X-координата</param>
        /// <param name="y">Новая Y-координата</param>
        /// <returns>True, если операция прошла успешно, false - ошибка в параметрах.</returns>
        bool EditCusp(int index, double x, double y);

        /// <summary>
        /// Редактирование координат опорной точки.
        /// </summary>
        /// <param name="xOld">Старая X-координата.</param>
        /// <param name="yOld">Старая Y-координата.</param>
        /// <param name="xNew">Новая X-координата.</param>
        /// <param name="yNew">Новая Y-координата.</param>
        /// <returns>True, если операция прошла успешно, false - ошибка в параметрах.</returns>
        bool Edit(double xOld, double yOld, double xNew, double yNew);

        /// <summary>
        /// Перемещение точки из списка по координатам <paramref name="xOld"/> и <paramref name="yOld"/>
        /// в координаты <paramref name="xNew"/> и <paramref name="yNew"/>.
        /// </summary>
        /// <param name="xOld">Старая X-координата</param>
        /// <param name="yOld">Старая Y-координата</param>
        /// <param name="xNew">Новая X-координата</param>
        /// <param name="yNew">Новая Y-координата</param>
        /// <returns>Возвращает false, если точки нет в списке, иначе true.</returns>
        bool MoveCusps(double xOld, double yOld, double xNew, double yNew);

        /// <summary>
        /// Удаление опорной точки из списка по координатам <paramref name="x"/> и <paramref name="y"/>.
        /// </summary>
        /// <param name="x">X-координата удаляемой точки</param>
        /// <param name="y">Y-координата удаляемой точки</param>
        /// <returns>Возвращает false, если точки нет в списке, иначе true.</returns>
        bool DeleteCusp(double x, double y);
        /// <summary>
        /// Deletes the currently selected points.
        /// </summary>
        bool DeleteCusp();

        /// <summary>
        /// Удаление всех опорных точек из списка.
        /// </summary>
        /// <returns>Возвращает false, если список пуст, иначе true.</returns>
        bool DeleteAllCusps();

        /// <summary>
        /// Clears the selection.
        /// </summary>
        void DeselectCusps();

        /// <summary>
        /// Toggles the selection of the point at the given coordinates.
        /// </summary>
        void SelectDeselectCusp(double x, double y);
        /// <summary>
        /// Selects points by their positions in the list, as the grid rows give them.
        /// </summary>
        void SelectCuspsByIndex(int[] indexes);

        /// <summary>
        /// Экспорт списка опорных точек в строку для записи в файл.
        /// </summary>
        /// <returns>Возвращает опорные точки в виде строки.</returns>
        string ExportToString();

        /// <summary>
        /// Экспорт списка опорных точек в строку для записи в файл.
        /// </summary>
        /// <param name="items">Список координат точек. Если null, то используются координаты 
        /// текущей опорной точки.</param>
        /// <returns>Координаты точек в виде строки. Если items == null и в списке более одного объекта, 
        /// то возвращаемая строка пуста.</returns>
        string ExportToString(double[] items);

        /// <summary>
        /// Список с данными таблицы ПСМ/ПЧХ.
        /// </summary>
        List<Cusp> Cusps { get; }

        /// <summary>
        /// Points currently selected on the plot or in the grid.
        /// </summary>
        List<Cusp> SelectedCusps { get; }

        /// <summary>
        /// Массив с X-координатами всех опорных точек.
        /// </summary>
        double[] ArrayXCoor { get; }

        /// <summary>
        /// Массив с Y-координатами всех опорных точек.
        /// </summary>
        double[] ArrayYCoor { get; }

        /// <summary>
        /// Событие на добавление опорной точки.
        /// </summary>
        event EventHandler AddCuspEvent;
        /// <summary>
        /// Событие на удаление опорной точки.
        /// </summary>
        event EventHandler DeleteCuspEvent;
        /// <summary>
        /// Событие на редактирование опорной точки.
        /// </summary>
        event EventHandler EditCuspEvent;
        /// <summary>
        /// Событие на выделение опорной точки.
        /// </summary>
        event EventHandler SelectCuspEvent;

        /// <summary>
        /// Signals that views should redraw.
        /// </summary>
        event EventHandler NeedRefreshEvent;
    }
}
