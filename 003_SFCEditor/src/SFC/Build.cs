using System.Collections.Generic;

namespace SFC
{
    /// <summary>
    /// Shared base for build targets: the type predicates, the name-uniqueness check and the
    /// message event.
    /// </summary>
    public abstract class Build
    {
        public delegate void ValidatingMessageHandler(List<ValidatingMessage> errors, List<ValidatingMessage> warnings, STTable results);

       
        // Поля
        internal string actualName;
        internal STTable STTable;
        // Ошибки, возникшие в результате валлидации
        internal List<ValidatingMessage> errors;
        // Предупреждения, возникшие в результате валлидации
        internal List<ValidatingMessage> warnings;

        // Абстрактный шаблон "Наблюдатель"
        private event ValidatingMessageHandler m;
        /// <summary>
        /// Wraps the private event so callers can only subscribe or unsubscribe, never raise it.
        /// </summary>
        public event ValidatingMessageHandler ShowErrors
        {
            add { m += value; }
            remove { m -= value; }
        }

        // Общие методы

        internal bool isStartBlock(Shape s)
        {
            if (s.ShapeType == ShapeType.ITEM && (s as Item).ItemType == SFC.Enumerators.ItemType.START) return true;
            else return false;
        }
        internal bool isTransitionBlock(Shape s)
        {
            if (s.ShapeType == ShapeType.ITEM && (s as Item).ItemType == SFC.Enumerators.ItemType.TRANSITION) return true;
            else return false;
        }
        internal bool isStepBlock(Shape s)
        {
            if (s.ShapeType == ShapeType.ITEM && (s as Item).ItemType == SFC.Enumerators.ItemType.STEP) return true;
            else return false;
        }
        
        internal bool sameName(Shape s)
        {
            if (s.ShapeType == ShapeType.ITEM && (s as Item).Name == actualName) return true;
            else return false;
        }

        // Вызов события на показ ошибок и сохранение фала
        internal void fireEvent(List<ValidatingMessage> erorrs, List<ValidatingMessage> warnings, STTable results)
        {
            // Raised with no null check, so a handler must be attached to ShowErrors before
            // BuildSTTable runs.
            this.m(erorrs, warnings, results);//только при запуске из ATMT
        }


        // Абстрактные методы
        // Метод валидации графа передачи схемы.
        public abstract bool Validate();
        // Метод валидации графа передачи схемы и построения таблицы переходов
        public abstract bool BuildSTTable();

        
    }
}
