using System;
using System.Runtime.Serialization;
using System.IO;

namespace Priteza.Datamodel.Priteza.Datamodel.Document
{
    /// <summary>
    /// Класс описывает кеш информации о проекте
    /// </summary>
    [Serializable]
    public class ProjectCacheData : ISerializable
    {
        /// <summary>
        /// Дата и время последней записи в файл проекта на момент сохранения этих данных в кеш.
        /// Используется для проверки необходимости переиндексации проекта
        /// </summary>
        public DateTime ProjectFileLastWriteTime
        {
            // MinValue means the file's write time was never recorded, so any real write time
            // compares as newer.
            get;
            set;
        } = DateTime.MinValue;

        /// <summary>
        /// Флаг устанавливается только при исключении проекта из кеша.
        /// При исключении проекта из кеша информация о клиенте будет получена из файла проекта
        /// необходимая информация бедет получена из файла проект и будет кешироваться по новой с этим флагом равным false.
        /// Данный механизм необходим для того чтобы избежать чтения файлов проектов на той стадии когда может быть недоступна сеть и сбоят другие сетевые сервисы.
        /// </summary>
        public bool InvalidateProjectCustomerInfo
        {
            // Starts true and is cleared only by the FileInfo constructor when customer info is
            // present. The flag is not serialized, so every deserialized entry comes back as true.
            get;
            set;
        } = true;

        public DateTime UpdateDate
        {
            get;
            set;
        } = DateTime.MinValue;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="projectPath">Путь к проекту</param>
        /// <param name="projectInfo">Информация о проекте</param>
        /// <param name="date">Дата обновления информации по проекту</param>
        public ProjectCacheData(string projectPath, string projectInfo, DateTime date)
        {
            this.ProjectPath = projectPath;
            this.ProjectCustomerInfo = projectInfo;
            this.UpdateDate = date;
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="fileInfo">Информации о файле проекта</param>
        /// <param name="projectInfo">Информация о проекте</param>
        /// <param name="date">Дата обновления информации по проекту</param>
        public ProjectCacheData(FileInfo fileInfo, string projectInfo, DateTime date)
        {
            this.ProjectPath = fileInfo.FullName;
            // The write time is assigned unconditionally here; the repeat inside the if below has
            // no further effect.
            this.ProjectFileLastWriteTime = fileInfo.LastWriteTime;
            this.ProjectCustomerInfo = projectInfo;
            // Only non-empty customer info marks the entry as valid; a null or empty projectInfo
            // keeps the entry flagged for re-reading from the project file.
            if (!string.IsNullOrEmpty(projectInfo))
            {
                this.ProjectFileLastWriteTime = fileInfo.LastWriteTime;
                this.InvalidateProjectCustomerInfo = false;
            }

            this.UpdateDate = date;
        }

        #region Properties
        /// <summary>
        /// Путь к файлу, содержащему проект
        /// </summary>
        public string ProjectPath
        {
            get;
            set;
        }

        /// <summary>
        /// Информация о клиенте, необходимая для поиска. Информация в поле Text.
        /// Информация берется из файла проекта в элементе KVSignDisplay
        /// </summary>
        public string ProjectCustomerInfo
        {
            get;
            set;
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Implementation of ISerializable interface. 
        /// <see cref="ISerializable"/> interface demands definition of only one function:
        /// void GetObjectData(SerializationInfo info, StreamingContext context).
        /// </summary>
        /// <param name="info">Parameter returns all data of object</param>
        /// <param name="context">Сontext streaming, to be loaded from this record</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ProjectPath", this.ProjectPath);
            info.AddValue("ProjectCustomerInfo", this.ProjectCustomerInfo);
            info.AddValue("ProjectFileLastWriteTime", this.ProjectFileLastWriteTime);
            info.AddValue("UpdateDate", this.UpdateDate);
        }

        /// <summary>
        /// Объект восстанавливает свое состояние сразу после расериализации, для этого
        /// добавляется специальный конструктор
        /// </summary>
        /// <param name="info">Информация о сериализованных значениях на входе для чтения</param>
        /// <param name="context">Контекст сериализованного потока</param>
        protected ProjectCacheData(SerializationInfo info, StreamingContext context)
        {
            // Plain SerializationInfo getters are used here with no defaults, so a stream missing
            // any of these four keys throws SerializationException.
            this.ProjectPath = info.GetString("ProjectPath");
            this.ProjectCustomerInfo = info.GetString("ProjectCustomerInfo");
            this.ProjectFileLastWriteTime = info.GetDateTime("ProjectFileLastWriteTime");
            this.UpdateDate = info.GetDateTime("UpdateDate");
        }
        #endregion
    }
}
