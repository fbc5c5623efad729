namespace Storing.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Storing.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на API v2: Сторинг.
        /// </summary>
        internal static string APIv2Storing {
            get {
                return ResourceManager.GetString("APIv2Storing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите выйти?.
        /// </summary>
        internal static string AreYouSureToExit {
            get {
                return ResourceManager.GetString("AreYouSureToExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комплектовочная ячейка.
        /// </summary>
        internal static string ComplectSlot {
            get {
                return ResourceManager.GetString("ComplectSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтверждение.
        /// </summary>
        internal static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Хотите распечатать ярлык?.
        /// </summary>
        internal static string DoYouWantPrintLabel {
            get {
                return ResourceManager.GetString("DoYouWantPrintLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите номер задания и нажмите Enter.
        /// </summary>
        internal static string EnterSelectTask {
            get {
                return ResourceManager.GetString("EnterSelectTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на F1
        ///Справка.
        /// </summary>
        internal static string F1Info {
            get {
                return ResourceManager.GetString("F1Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на F3 - Продолжить.
        /// </summary>
        internal static string F3TasksList {
            get {
                return ResourceManager.GetString("F3TasksList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить сохраненные штрихкоды. Продолжить работу без них?.
        /// </summary>
        internal static string FailedToLoadSavedBarcodes {
            get {
                return ResourceManager.GetString("FailedToLoadSavedBarcodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Этот режим выполняет операцию сторинга, 
        ///т.е. перенос выбранных объявлений в нужную ячейку..
        /// </summary>
        internal static string HelpMessage {
            get {
                return ResourceManager.GetString("HelpMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Этот товар уже присутствует в ячейке {0}!.
        /// </summary>
        internal static string MoveToBacketError {
            get {
                return ResourceManager.GetString("MoveToBacketError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для сохранения.
        /// </summary>
        internal static string NoDataToSave {
            get {
                return ResourceManager.GetString("NoDataToSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложения.
        /// </summary>
        internal static string NoOffering {
            get {
                return ResourceManager.GetString("NoOffering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложения отсутствуют.
        /// </summary>
        internal static string NoOfferingCodes {
            get {
                return ResourceManager.GetString("NoOfferingCodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет предложений для отображения.
        /// </summary>
        internal static string NoOfferingsToDisplay {
            get {
                return ResourceManager.GetString("NoOfferingsToDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложение {0} добавлено в ячейку!.
        /// </summary>
        internal static string OfferingAddedToBacket {
            get {
                return ResourceManager.GetString("OfferingAddedToBacket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложение с таким кодом не найдено..
        /// </summary>
        internal static string OfferingCodeIsNotFound {
            get {
                return ResourceManager.GetString("OfferingCodeIsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предложения с кодом {0} нет в задании {1}.
        /// </summary>
        internal static string OfferingIsNotFound {
            get {
                return ResourceManager.GetString("OfferingIsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список предложений пуст.
        /// </summary>
        internal static string OfferingsListError {
            get {
                return ResourceManager.GetString("OfferingsListError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать ресерв.
        /// </summary>
        internal static string ReserveAllocation {
            get {
                return ResourceManager.GetString("ReserveAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсканируйте или введите номер ячейки.
        /// </summary>
        internal static string ScanOrEnterRegularSlot {
            get {
                return ResourceManager.GetString("ScanOrEnterRegularSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сторинг.
        /// </summary>
        internal static string Storing {
            get {
                return ResourceManager.GetString("Storing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ячейка хранения.
        /// </summary>
        internal static string StoringSlot {
            get {
                return ResourceManager.GetString("StoringSlot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задание {0} закрыто.
        /// </summary>
        internal static string TaskClosedMsg {
            get {
                return ResourceManager.GetString("TaskClosedMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задание №{0} не найдено.
        /// </summary>
        internal static string TaskIsNotFound {
            get {
                return ResourceManager.GetString("TaskIsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задания: страница {0} из {1}.
        /// </summary>
        internal static string TasksPageNo {
            get {
                return ResourceManager.GetString("TasksPageNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип задания сторинг.
        /// </summary>
        internal static string TaskTypeStoring {
            get {
                return ResourceManager.GetString("TaskTypeStoring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На складе.
        /// </summary>
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Желаете добавить новый штрихкод?.
        /// </summary>
        internal static string WishYouAddNewBarcode {
            get {
                return ResourceManager.GetString("WishYouAddNewBarcode", resourceCulture);
            }
        }
    }
}
