using System;
using System.Collections.Generic;

namespace SFCEditor
{
    /// <summary>
    /// Shared base for build targets: the type predicates, the name-uniqueness check and the
    /// message event.
    /// </summary>
    public abstract class Build
    {
        public delegate void ValidatingMessageHandler(List<ValidatingMessage> errors, List<ValidatingMessage> warnings, STTable results);

       
        /// <summary>
        /// Name of the host's shared memory that the built table is written to.
        /// </summary>
        public static string mmfName = "SFCEditor_MMF_0";

        // Поля
        internal string actualName;
        internal STTable STTable;
        // Ошибки, возникшие в результате валлидации
        internal List<ValidatingMessage> errors;
        // Предупреждения, возникшие в результате валлидации
        internal List<ValidatingMessage> warnings;
        // Result of the build: the STTable, or the program text for REXLANG
        internal object result;
        internal int buildValidate;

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
            if (s is Step && (s as Step).InitialBlock) return true;
            else return false;
        }
        internal bool isTransitionBlock(Shape s)
        {
            if (s is Transition) return true;
            else return false;
        }
        internal bool isStepBlock(Shape s)
        {
            if (s is Step && !(s as Step).InitialBlock) return true;
            else return false;
        }
        internal bool isStartStepBlock(Shape s)
        {
            return s is Step;
        }
        
        internal bool sameName(Shape s)
        {
            if (s is Item && s.Tag == actualName) return true;
            else return false;
        }

        // Graph walks through divergences and convergences

        /// <summary>
        /// The transitions that follow item (a divergence), through further divergences.
        /// </summary>
        internal List<Item> nextTransitionItems(Item item)
        {
            return walk(item, true, isTransitionBlock, new List<Item>());
        }

        /// <summary>
        /// The steps before transition t, through convergences.
        /// </summary>
        internal List<Item> previousStepItems(Transition t)
        {
            return walk(t, false, isStartStepBlock, new List<Item>());
        }

        /// <summary>
        /// The steps that follow item (a divergence or convergence).
        /// </summary>
        internal List<Item> nextStepItems(Item item)
        {
            return walk(item, true, isStartStepBlock, new List<Item>());
        }

        private List<Item> walk(Item from, bool forward, Predicate<Shape> found, List<Item> passed)
        {
            List<Item> items = new List<Item>();
            passed.Add(from);
            foreach (Item i in forward ? from.NextItems() : from.PreviousItems())
                if (found(i))
                    items.Add(i);
                else if (!passed.Contains(i))
                    items.AddRange(walk(i, forward, found, passed));
            return items;
        }

        // Вызов события на показ ошибок и сохранение фала
        internal void fireEvent(List<ValidatingMessage> errors, List<ValidatingMessage> warnings, STTable results)
        {
            // Raised with no null check, so a handler must be attached to ShowErrors before
            // BuildChart runs.
            this.m(errors, warnings, results);//только при запуске из ATMT
        }


        // Абстрактные методы
        // Метод валидации графа передачи схемы.
        public abstract bool Validate();
        // Метод валидации графа передачи схемы и построения таблицы переходов
        public abstract bool BuildChart();

        
    }
}
