using System;
using VeltaZa.Core;

namespace VeltaZa.Rendering.Multithreading
{
    /// <summary>
    /// Абстрактный класс для выполнения действий в фоне.
    /// </summary>
    public abstract class BackgroundTask : IDisposable
    {
        /// <summary>
        /// Получает тип задачи.
        /// </summary>
        public abstract BackgroundTaskType Type { get; }

        /// <summary>
        /// Устанавливает или задает состояние задачи.
        /// </summary>
        public abstract BackgroundTaskState State { get; set; }

        /// <summary>
        /// Вызывается перед отображением кадра при изменении контента;
        /// </summary>
        /// <param name="engineTime">Текущее состояние движка</param>
        public abstract void OnUpdate(EngineTime engineTime);

        /// <summary>
        /// Вызывается перед отображением или при необходимости.
        /// </summary>
        public abstract void OnRender();

        /// <summary>
        /// Вызывается единожды перед началом работы задачи. Здесь можно загружать контент.
        /// </summary>
        public abstract void OnLoadContent();

        /// <summary>
        /// Вызывается после начала окончательной остановки задачи. Здесь можно разгружать контент.
        /// Выполняется в потоке пользовательского интерфейса.
        /// </summary>
        public abstract void OnUnloadContent();

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public abstract void Dispose();
    }
}
