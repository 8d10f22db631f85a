/*
 * Picks a UI language once and turns message keys into text in that language. The static
 * constructor builds one key-to-template table per language code, then chooses the current
 * language from the UI culture of whichever thread first touches the class. After that the class
 * only reads its two static fields and never writes them again. GetString walks a fixed chain of
 * TryLookup calls over those tables, then fills placeholders with string.Format when arguments are
 * supplied. Nothing needs to be called before GetString, because type initialization does all of
 * the setup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Launcher
{
    /// <summary>
    /// Being static, the class has no instances, and all of its state lives in the two static
    /// fields below. The static constructor must finish before any member is usable. If it throws,
    /// for example because a collection initializer in Initialize repeats a key, the runtime
    /// reports TypeInitializationException on the first use and on every later use, so the launcher
    /// loses all of its text at once.
    /// </summary>
    public static class LocalizationManager
    {
        /// <summary>
        /// Used in three places: the starting value of _currentLanguage, the last table lookup in
        /// GetString, and the final fallback in Initialize. It must stay equal to a key that
        /// Initialize adds. Otherwise the English step in GetString would find no table, and any
        /// key missing from the current language would come back as the raw key instead of English
        /// text.
        /// </summary>
        private const string DefaultLanguage = "en";

        /// <summary>
        /// The outer key is a language code such as en, fr or zh-CN, and the inner dictionary maps
        /// a message key to its template. Both use the default string comparer, which is ordinal
        /// and case-sensitive, so zh-cn or startgame would not match. Readonly fixes only the
        /// reference: Initialize still adds every table into this dictionary. After the static
        /// constructor ends, nothing in the class modifies the dictionary.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Translations;
        /// <summary>
        /// The language code GetString tries first. It is assigned only in the static constructor
        /// and in Initialize, and every value assigned there is either DefaultLanguage or a code
        /// already present in Translations, so the first lookup in GetString always finds a table.
        /// The value is taken from the UI culture once, at type initialization. Changing
        /// CultureInfo.CurrentUICulture afterwards does not change it.
        /// </summary>
        private static string _currentLanguage;

        /// <summary>
        /// The runtime runs this exactly once, before the first access to any member, so callers
        /// never call an explicit setup method. The order of the three statements matters: the
        /// outer dictionary must exist before Initialize writes into it, and the language is set
        /// before detection so the field never holds null.
        /// </summary>
        static LocalizationManager()
        {
            // Must come before Initialize. Initialize stores every table through this dictionary's
            // indexer, so calling it while the field is still null would throw
            // NullReferenceException and fail type initialization.
            Translations = new Dictionary<string, Dictionary<string, string>>();
            // Every exit of Initialize assigns the field again, so this value is what GetString
            // sees only if Initialize were changed to leave a path without an assignment.
            _currentLanguage = DefaultLanguage;
            // Fills every table first and chooses the language last, both inside type
            // initialization. A failure here, such as a duplicate key within one table's
            // initializer, surfaces to callers as TypeInitializationException rather than as the
            // original exception.
            Initialize();
        }

        /// <summary>
        /// Returns the text for the key in the current language, falling back to the base language,
        /// then English, then the key itself. Arguments are inserted when given.
        /// </summary>
        public static string GetString(string key, params object[] args)
        {
            // Starting from the key means a key found in no table is returned as itself, and it is
            // still formatted if arguments were passed. Example: GetString("NoSuchKey") returns
            // "NoSuchKey", and GetString("Total {0}", 3) returns "Total 3" even though no table
            // holds that key.
            string text = key;
            // Shared out variable for all three lookups. Each TryLookup call overwrites it, and
            // the code reads it only right after a call that returned true, so a null left by a
            // failed lookup is never copied into text.
            string found;

            // Step one uses the exact current code, for example zh-CN. Since _currentLanguage is
            // always a table key, this fails only when that table lacks the key. A null key does
            // not fall through to the later steps: the inner ContainsKey throws
            // ArgumentNullException and it reaches the caller.
            if (TryLookup(_currentLanguage, key, out found))
            {
                // The first hit ends the search, and neither the base-language step nor the
                // English step runs.
                text = found;
            }
            else
            {
                // Keeps the text before the first hyphen: zh-CN gives zh and pt-PT gives pt. A
                // code with no hyphen, such as fr or en, comes back unchanged, so the next lookup
                // repeats step one against the same table. Split always returns at least one
                // element, so index 0 exists even when the code has no hyphen.
                string baseLanguage = _currentLanguage.Split('-')[0];
                // Step two changes the result only when a table exists under the shortened code.
                // Initialize adds no zh or pt table, so for zh-CN, zh-TW and pt-PT a missing key
                // goes straight on to English. For hyphen-free codes it repeats step one's query
                // and fails the same way.
                if (TryLookup(baseLanguage, key, out found))
                {
                    // Reached only when a table keyed by the shortened code holds the key that the
                    // full code's table did not.
                    text = found;
                }
                else if (TryLookup(DefaultLanguage, key, out found))
                {
                    // Step three is English. GameStartError and CannotChangeFile exist only in the
                    // English table, so every other language reaches them through this branch. For
                    // example, a Japanese session asking for GameStartError gets "Game Start
                    // Error", while StartGame resolves in step one to the Japanese value.
                    text = found;
                }
            }

            // With no arguments, formatting is skipped, so placeholders stay literal:
            // GetString("ServiceLinkError") returns "Service Link Error: {0}". A call with no
            // extra arguments passes an empty params array, and a call with an explicit null array
            // passes null. Both take this branch.
            if (args == null || args.Length == 0)
            {
                // The stored value is returned exactly as written, so literal braces in a template
                // need no doubling when the caller passes no arguments.
                return text;
            }

            // Only this path parses the template. A template that must show a literal brace while
            // also taking arguments has to write it as {{ or }}, or the parse fails and the catch
            // below returns the unformatted text.
            try
            {
                // Formats with the thread's current culture, which can differ from the UI culture
                // used to pick the table. In DownloadProgress, {1:P2} multiplies its argument by
                // 100 and shows two decimals, so 0.4567 appears as 45.67 followed by that
                // culture's percent sign. Extra arguments are ignored: GetString("Ready", 5)
                // returns the plain Ready text.
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                // Reached when a placeholder index is at or above the number of arguments, or when
                // the braces are malformed. The template is then returned as stored. Example:
                // DownloadProgress with two arguments returns "{0}: {1:P2} ({2} / {3})" unchanged.
                // Exceptions of any other type are not caught and reach the caller.
                return text;
            }
        }

        /// <summary>
        /// Returns true only when the language has a table and that table holds the key, and hands
        /// the template back through text. A missing language and a missing key both give false
        /// with text set to null. GetString cannot tell these cases apart and simply moves to its
        /// next step.
        /// </summary>
        private static bool TryLookup(string language, string key, out string text)
        {
            // Filled by TryGetValue. It is read only after TryGetValue returns true, so its null
            // value on a miss is never dereferenced.
            Dictionary<string, string> table;
            // The && short-circuits, so ContainsKey runs only when the language table exists, and
            // a code with no table, such as zh, never reaches an inner dictionary. An unknown
            // language returns false instead of throwing, but a null key throws inside
            // ContainsKey.
            if (Translations.TryGetValue(language, out table) && table.ContainsKey(key))
            {
                // A second hash lookup for the same key. It cannot miss, because ContainsKey has
                // just returned true and nothing writes to the tables once the static constructor
                // has finished.
                text = table[key];
                return true;
            }

            // An out parameter must be assigned on every path. This null never reaches GetString's
            // callers, because GetString reads found only after a lookup returns true.
            text = null;
            return false;
        }

        /// <summary>
        /// Called only from the static constructor. It adds every table before choosing the
        /// language because the choice tests Translations for the culture's codes. Running the
        /// tests on an empty dictionary would leave every session on English. All three of its
        /// exits assign _currentLanguage.
        /// </summary>
        private static void Initialize()
        {
            // English is the reference table and the last fallback. Every key in another table is
            // also here, and only this table holds GameStartError and CannotChangeFile. Each entry
            // in braces compiles to an Add call, so repeating a key inside one table throws during
            // type initialization. Storing a second table under an existing code through the
            // indexer would instead replace the first one silently. Callers pass the same
            // arguments whatever the language, so every translation must keep this table's
            // placeholder indexes: DownloadProgress uses {0} to {3}, and IntegratingFileProgress
            // uses {0} and {1}.
            Translations["en"] = new Dictionary<string, string>
            {
                { "Start", "Start" },
                { "Ready", "Ready" },
                { "Download", "Download" },
                { "StartGame", "Start Game" },
                { "RepairGame", "Repair The Game" },
                { "RepairGameConfirm", "This will delete all local game files and redownload. Are you sure you want to continue?" },
                { "Confirm", "Confirm" },
                { "Error", "Error" },
                { "Fail", "Fail" },
                { "ServiceLinkError", "Service Link Error: {0}" },
                { "CheckLauncherUpdate", "Checking launcher update..." },
                { "GameStartError", "Game Start Error" },
                { "StartGameFail1", "Failed to start game - 1" },
                { "StartGameFail2", "Failed to start game - 2 (possible missing DLL or file corruption)" },
                { "StartGameFail3", "Failed to start game - 3 (process timed out or froze)" },
                { "StartGameFailGeneric", "Failed to start game: {0}" },
                { "StartingGame", "Starting Game..." },
                { "CheckGameIsAvailableError1", "Game Start Error. Please click the Repair button. (Code: 1)" },
                { "CheckGameIsAvailableError2", "Game Start Error. Please click the Repair button. (Code: 2)" },
                { "CheckGameIsAvailableError3", "Game Start Error. Please click the Repair button. (Code: 3 - File missing)" },
                { "CheckGameIsAvailableError4", "Game Start Error. Please click the Repair button. (Code: 4 - File validation failed)" },
                { "ValidationError", "Validation process failed: {0}" },
                { "CheckLauncherVer", "Checking launcher version..." },
                { "CheckLauncherVerFail", "Failed to check launcher version: {0}" },
                { "NewLauncherVer", "New launcher version found..." },
                { "CannotChangeFile", "Cannot change file {0}" },
                { "GetLauncherDetailFail", "Failed to get launcher update details: {0}" },
                { "CheckGameVer", "Checking game version..." },
                { "CheckGameVerFail", "Failed to check game version: {0}" },
                { "FindGameVer", "New game version found..." },
                { "AllReady", "All files are ready..." },
                { "GetGameDetailFail", "Failed to get game update details: {0}" },
                { "VerifiedFiles", "Verified {0} files. Downloading remaining..." },
                { "GameUpdateComplete", "Game Update Complete!" },
                { "ApplyUpdateFail", "Failed to apply game update: {0}" },
                { "UpdateFailRollback", "Update failed, rollback attempted. Please retry." },
                { "FatalErrorNoRollback", "Fatal error: Update failed and could not be rolled back! Please reinstall or contact customer service. {0}" },
                { "CheckForUpdates", "Check for Updates" },
                { "GameDownloading", "Game Downloading" },
                { "LauncherDownloading", "Launcher Downloading" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Download failed: {0} files could not be downloaded." },
                { "VersionPrefix", "Ver." },
                { "PreparingUpdate", "Preparing update..." },
                { "IntegratingNewFiles", "Integrating new files..." },
                { "IntegratingFileProgress", "Integrating file: {0} / {1}" },
                { "ApplyingUpdate", "Applying update..." },
                { "BackupGameDirFail", "Failed to back up the current game directory '{0}'. Update aborted." },
                { "FatalRollbackFail", "Update failed and could not automatically restore. Please manually rename the 'Game_old_...' directory to 'Game'." },
                { "CleaningUp", "Cleaning up temporary files..." },
                { "ErrorUpdateFilesNotFound", "Error: Downloaded update files not found at: {0}" },
                { "ErrorUpdaterNotFound", "Error: Updater not found at path: {0}" },
                { "FatalErrorStartingUpdate", "Fatal error when starting the update process: {0}" }
            };

            // Arabic, stored under the two-letter code ar. A regional culture such as ar-EG has a
            // full name that is not a key, so it reaches this table through the two-letter check
            // at the end of Initialize. GetString returns the stored characters unchanged and does
            // nothing about text direction, so right-to-left layout is left to whatever displays
            // the string. The placeholders stay as {0} markers inside the Arabic text and are
            // filled like any other.
            Translations["ar"] = new Dictionary<string, string>
            {
                { "Start", "ابدأ" },
                { "Ready", "جاهز" },
                { "Download", "تحميل" },
                { "StartGame", "بدء اللعبة" },
                { "RepairGame", "إصلاح اللعبة" },
                { "RepairGameConfirm", "سيؤدي هذا إلى حذف جميع ملفات اللعبة المحلية وإعادة تنزيلها. هل أنت متأكد من أنك تريد المتابعة؟" },
                { "Confirm", "تأكيد" },
                { "Error", "خطأ" },
                { "Fail", "فشل" },
                { "ServiceLinkError", "خطأ في رابط الخدمة: {0}" },
                { "CheckLauncherUpdate", "يتم فحص تحديث المشغل..." },
                { "StartGameFail1", "فشل بدء اللعبة - 1" },
                { "StartGameFail2", "فشل بدء اللعبة - 2 (ربما ملف DLL مفقود أو تلف ملف)" },
                { "StartGameFail3", "فشل بدء اللعبة - 3 (انتهت مهلة العملية أو تجمدت)" },
                { "StartGameFailGeneric", "فشل بدء اللعبة: {0}" },
                { "StartingGame", "يتم بدء اللعبة..." },
                { "CheckGameIsAvailableError1", "خطأ في بدء اللعبة. يرجى النقر على زر الإصلاح. (الرمز: 1)" },
                { "CheckGameIsAvailableError2", "خطأ في بدء اللعبة. يرجى النقر على زر الإصلاح. (الرمز: 2)" },
                { "CheckGameIsAvailableError3", "خطأ في بدء اللعبة. يرجى النقر على زر الإصلاح. (الرمز: 3 - ملف مفقود)" },
                { "CheckGameIsAvailableError4", "خطأ في بدء اللعبة. يرجى النقر على زر الإصلاح. (الرمز: 4 - فشل التحقق من الملف)" },
                { "ValidationError", "فشلت عملية التحقق: {0}" },
                { "CheckLauncherVer", "يتم فحص إصدار المشغل..." },
                { "CheckLauncherVerFail", "فشل فحص إصدار المشغل: {0}" },
                { "NewLauncherVer", "تم العثور على إصدار جديد للمشغل..." },
                { "GetLauncherDetailFail", "فشل الحصول على تفاصيل تحديث المشغل: {0}" },
                { "CheckGameVer", "يتم فحص إصدار اللعبة..." },
                { "CheckGameVerFail", "فشل فحص إصدار اللعبة: {0}" },
                { "FindGameVer", "تم العثور على إصدار جديد للعبة..." },
                { "AllReady", "جميع الملفات جاهزة..." },
                { "GetGameDetailFail", "فشل الحصول على تفاصيل تحديث اللعبة: {0}" },
                { "VerifiedFiles", "تم التحقق من {0} ملفات. يتم تنزيل المتبقي..." },
                { "GameUpdateComplete", "اكتمل تحديث اللعبة!" },
                { "ApplyUpdateFail", "فشل تطبيق تحديث اللعبة: {0}" },
                { "UpdateFailRollback", "فشل التحديث، تمت محاولة التراجع. يرجى المحاولة مرة أخرى." },
                { "FatalErrorNoRollback", "خطأ فادح: فشل التحديث ولا يمكن التراجع عنه! يرجى إعادة التثبيت أو الاتصال بخدمة العملاء. {0}" },
                { "CheckForUpdates", "البحث عن تحديثات" },
                { "GameDownloading", "يتم تنزيل اللعبة" },
                { "LauncherDownloading", "يتم تنزيل المشغل" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "فشل التنزيل: لم يتم تنزيل {0} ملفات." },
                { "VersionPrefix", "الإصدار " },
                { "PreparingUpdate", "جاري تحضير التحديث..." },
                { "IntegratingNewFiles", "جاري دمج الملفات الجديدة..." },
                { "IntegratingFileProgress", "دمج الملف: {0} / {1}" },
                { "ApplyingUpdate", "جاري تطبيق التحديث..." },
                { "BackupGameDirFail", "فشل نسخ دليل اللعبة الحالي احتياطيًا '{0}'. تم إحباط التحديث." },
                { "FatalRollbackFail", "فشل التحديث وتعذرت الاستعادة التلقائية. يرجى إعادة تسمية الدليل 'Game_old_...' يدويًا إلى 'Game'." },
                { "CleaningUp", "جاري تنظيف الملفات المؤقتة..." },
                { "ErrorUpdateFilesNotFound", "خطأ: لم يتم العثور على ملفات التحديث التي تم تنزيلها في: {0}" },
                { "ErrorUpdaterNotFound", "خطأ: لم يتم العثور على المحدث في المسار: {0}" },
                { "FatalErrorStartingUpdate", "خطأ فادح عند بدء عملية التحديث: {0}" }
            };

            // Keyed by a full culture name, so the full-name check at the end of Initialize
            // selects it only when the UI culture is named exactly zh-CN. A culture such as zh-SG
            // has the two-letter code zh, which is not a key, so it ends on English. When a key is
            // missing here, GetString shortens zh-CN to zh, finds no table, and uses the English
            // entry.
            Translations["zh-CN"] = new Dictionary<string, string>
            {
                { "Start", "开始" },
                { "Ready", "准备就绪" },
                { "Download", "下载" },
                { "StartGame", "开始游戏" },
                { "RepairGame", "修复游戏" },
                { "RepairGameConfirm", "此操作将删除所有本地游戏文件并重新下载。您确定要继续吗？" },
                { "Confirm", "确认" },
                { "Error", "错误" },
                { "Fail", "失败" },
                { "ServiceLinkError", "服务链接错误: {0}" },
                { "CheckLauncherUpdate", "正在检查启动器更新..." },
                { "StartGameFail1", "启动游戏失败 - 1" },
                { "StartGameFail2", "启动游戏失败 - 2 (可能缺少DLL或文件损坏)" },
                { "StartGameFail3", "启动游戏失败 - 3 (进程超时或卡死)" },
                { "StartGameFailGeneric", "启动游戏失败: {0}" },
                { "StartingGame", "正在启动游戏..." },
                { "CheckGameIsAvailableError1", "游戏启动错误, 请点击修复按钮。 (代码: 1)" },
                { "CheckGameIsAvailableError2", "游戏启动错误, 请点击修复按钮。 (代码: 2)" },
                { "CheckGameIsAvailableError3", "游戏启动错误, 请点击修复按钮。 (代码: 3 - 文件缺失)" },
                { "CheckGameIsAvailableError4", "游戏启动错误, 请点击修复按钮。 (代码: 4 - 文件校验失败)" },
                { "ValidationError", "校验过程失败: {0}" },
                { "CheckLauncherVer", "正在检查启动器版本..." },
                { "CheckLauncherVerFail", "检查启动器版本失败: {0}" },
                { "NewLauncherVer", "发现新的启动器版本..." },
                { "GetLauncherDetailFail", "获取启动器更新详情失败: {0}" },
                { "CheckGameVer", "正在检查游戏版本..." },
                { "CheckGameVerFail", "检查游戏版本失败: {0}" },
                { "FindGameVer", "发现新的游戏版本..." },
                { "AllReady", "所有文件已准备就绪..." },
                { "GetGameDetailFail", "获取游戏更新详情失败: {0}" },
                { "VerifiedFiles", "已校验 {0} 个文件，正在下载剩余部分..." },
                { "GameUpdateComplete", "游戏更新完成！" },
                { "ApplyUpdateFail", "应用游戏更新失败: {0}" },
                { "UpdateFailRollback", "更新失败，已尝试回滚。请重试。" },
                { "FatalErrorNoRollback", "致命错误：更新失败且无法回滚！请重新安装或联系客服。 {0}" },
                { "CheckForUpdates", "检查更新" },
                { "GameDownloading", "游戏下载中" },
                { "LauncherDownloading", "启动器下载中" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "下载失败: {0} 个文件未能下载。" },
                { "VersionPrefix", "版本 " },
                { "PreparingUpdate", "正在准备更新..." },
                { "IntegratingNewFiles", "正在整合新文件..." },
                { "IntegratingFileProgress", "整合文件: {0} / {1}" },
                { "ApplyingUpdate", "正在应用更新..." },
                { "BackupGameDirFail", "无法备份当前游戏目录 '{0}'。更新已中止。" },
                { "FatalRollbackFail", "更新失败且无法自动恢复。请手动将 'Game_old_...' 目录重命名为 'Game'。" },
                { "CleaningUp", "正在清理临时文件..." },
                { "ErrorUpdateFilesNotFound", "错误：在 {0} 未找到下载的更新文件" },
                { "ErrorUpdaterNotFound", "错误：在路径 {0} 未找到更新程序" },
                { "FatalErrorStartingUpdate", "启动更新进程时发生致命错误: {0}" }
            };

            // Also keyed by a full name. zh-CN and zh-TW are separate keys and no plain zh table
            // exists, so neither Chinese table ever serves as a fallback for the other. A zh-HK
            // culture matches neither table and gets English. In a zh-TW session, a key missing
            // here resolves through the same path as for zh-CN: zh has no table, then English.
            Translations["zh-TW"] = new Dictionary<string, string>
            {
                { "Start", "開始" },
                { "Ready", "準備就緒" },
                { "Download", "下載" },
                { "StartGame", "開始遊戲" },
                { "RepairGame", "修復遊戲" },
                { "RepairGameConfirm", "此操作將刪除所有本機遊戲檔案並重新下載。您確定要繼續嗎？" },
                { "Confirm", "確認" },
                { "Error", "錯誤" },
                { "Fail", "失敗" },
                { "ServiceLinkError", "服務連結錯誤: {0}" },
                { "CheckLauncherUpdate", "正在檢查啟動器更新..." },
                { "StartGameFail1", "啟動遊戲失敗 - 1" },
                { "StartGameFail2", "啟動遊戲失敗 - 2 (可能遺失 DLL 或檔案損毀)" },
                { "StartGameFail3", "啟動遊戲失敗 - 3 (處理程序逾時或凍結)" },
                { "StartGameFailGeneric", "啟動遊戲失敗: {0}" },
                { "StartingGame", "正在啟動遊戲..." },
                { "CheckGameIsAvailableError1", "遊戲啟動錯誤，請點擊修復按鈕。(代碼: 1)" },
                { "CheckGameIsAvailableError2", "遊戲啟動錯誤，請點擊修復按鈕。(代碼: 2)" },
                { "CheckGameIsAvailableError3", "遊戲啟動錯誤，請點擊修復按鈕。(代碼: 3 - 檔案遺失)" },
                { "CheckGameIsAvailableError4", "遊戲啟動錯誤，請點擊修復按鈕。(代碼: 4 - 檔案校驗失敗)" },
                { "ValidationError", "校驗過程失敗: {0}" },
                { "CheckLauncherVer", "正在檢查啟動器版本..." },
                { "CheckLauncherVerFail", "檢查啟動器版本失敗: {0}" },
                { "NewLauncherVer", "發現新的啟動器版本..." },
                { "GetLauncherDetailFail", "獲取啟動器更新詳情失敗: {0}" },
                { "CheckGameVer", "正在檢查遊戲版本..." },
                { "CheckGameVerFail", "檢查遊戲版本失敗: {0}" },
                { "FindGameVer", "發現新的遊戲版本..." },
                { "AllReady", "所有檔案已準備就緒..." },
                { "GetGameDetailFail", "獲取遊戲更新詳情失敗: {0}" },
                { "VerifiedFiles", "已校驗 {0} 個檔案，正在下載剩餘部分..." },
                { "GameUpdateComplete", "遊戲更新完成！" },
                { "ApplyUpdateFail", "應用遊戲更新失敗: {0}" },
                { "UpdateFailRollback", "更新失敗，已嘗試還原。請重試。" },
                { "FatalErrorNoRollback", "致命錯誤：更新失敗且無法還原！請重新安裝或聯繫客服。{0}" },
                { "CheckForUpdates", "檢查更新" },
                { "GameDownloading", "遊戲下載中" },
                { "LauncherDownloading", "啟動器下載中" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "下載失敗：{0} 個檔案未能下載。" },
                { "VersionPrefix", "版本 " },
                { "PreparingUpdate", "正在準備更新..." },
                { "IntegratingNewFiles", "正在整合新檔案..." },
                { "IntegratingFileProgress", "整合檔案: {0} / {1}" },
                { "ApplyingUpdate", "正在應用更新..." },
                { "BackupGameDirFail", "無法備份目前的遊戲目錄 '{0}'。更新已中止。" },
                { "FatalRollbackFail", "更新失敗且無法自動還原。請手動將 'Game_old_...' 目錄重新命名為 'Game'。" },
                { "CleaningUp", "正在清理臨時檔案..." },
                { "ErrorUpdateFilesNotFound", "錯誤：在 {0} 未找到已下載的更新檔案" },
                { "ErrorUpdaterNotFound", "錯誤：在路徑 {0} 未找到更新程式" },
                { "FatalErrorStartingUpdate", "啟動更新程序時發生嚴重錯誤: {0}" }
            };

            // French, under fr. The neutral fr culture matches by full name, while fr-FR and fr-CA
            // match through their two-letter code. DownloadProgress here has a space before the
            // colon. The wording around a placeholder may differ between tables, but the indexes
            // inside the braces must match the arguments callers pass.
            Translations["fr"] = new Dictionary<string, string>
            {
                { "Start", "Démarrer" },
                { "Ready", "Prêt" },
                { "Download", "Télécharger" },
                { "StartGame", "Lancer le jeu" },
                { "RepairGame", "Réparer le jeu" },
                { "RepairGameConfirm", "Cette action supprimera tous les fichiers locaux du jeu et les retéléchargera. Êtes-vous sûr de vouloir continuer ?" },
                { "Confirm", "Confirmer" },
                { "Error", "Erreur" },
                { "Fail", "Échec" },
                { "ServiceLinkError", "Erreur de lien de service : {0}" },
                { "CheckLauncherUpdate", "Vérification de la mise à jour du lanceur..." },
                { "StartGameFail1", "Échec du lancement du jeu - 1" },
                { "StartGameFail2", "Échec du lancement du jeu - 2 (DLL manquant ou fichier corrompu possible)" },
                { "StartGameFail3", "Échec du lancement du jeu - 3 (le processus a expiré ou s'est bloqué)" },
                { "StartGameFailGeneric", "Échec du lancement du jeu : {0}" },
                { "StartingGame", "Lancement du jeu..." },
                { "CheckGameIsAvailableError1", "Erreur de démarrage du jeu. Veuillez cliquer sur le bouton Réparer. (Code : 1)" },
                { "CheckGameIsAvailableError2", "Erreur de démarrage du jeu. Veuillez cliquer sur le bouton Réparer. (Code : 2)" },
                { "CheckGameIsAvailableError3", "Erreur de démarrage du jeu. Veuillez cliquer sur le bouton Réparer. (Code : 3 - Fichier manquant)" },
                { "CheckGameIsAvailableError4", "Erreur de démarrage du jeu. Veuillez cliquer sur le bouton Réparer. (Code : 4 - Échec de la validation du fichier)" },
                { "ValidationError", "Le processus de validation a échoué : {0}" },
                { "CheckLauncherVer", "Vérification de la version du lanceur..." },
                { "CheckLauncherVerFail", "Échec de la vérification de la version du lanceur : {0}" },
                { "NewLauncherVer", "Nouvelle version du lanceur trouvée..." },
                { "GetLauncherDetailFail", "Échec de l'obtention des détails de la mise à jour du lanceur : {0}" },
                { "CheckGameVer", "Vérification de la version du jeu..." },
                { "CheckGameVerFail", "Échec de la vérification de la version du jeu : {0}" },
                { "FindGameVer", "Nouvelle version du jeu trouvée..." },
                { "AllReady", "Tous les fichiers sont prêts..." },
                { "GetGameDetailFail", "Échec de l'obtention des détails de la mise à jour du jeu : {0}" },
                { "VerifiedFiles", "{0} fichiers vérifiés. Téléchargement du reste..." },
                { "GameUpdateComplete", "Mise à jour du jeu terminée !" },
                { "ApplyUpdateFail", "Échec de l'application de la mise à jour du jeu : {0}" },
                { "UpdateFailRollback", "La mise à jour a échoué, tentative de restauration. Veuillez réessayer." },
                { "FatalErrorNoRollback", "Erreur fatale : La mise à jour a échoué et n'a pas pu être restaurée ! Veuillez réinstaller ou contacter le service client. {0}" },
                { "CheckForUpdates", "Vérifier les mises à jour" },
                { "GameDownloading", "Téléchargement du jeu" },
                { "LauncherDownloading", "Téléchargement du lanceur" },
                { "DownloadProgress", "{0} : {1:P2} ({2} / {3})" },
                { "DownloadFail", "Le téléchargement a échoué : {0} fichiers n'ont pas pu être téléchargés." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "Préparation de la mise à jour..." },
                { "IntegratingNewFiles", "Intégration des nouveaux fichiers..." },
                { "IntegratingFileProgress", "Intégration du fichier : {0} / {1}" },
                { "ApplyingUpdate", "Application de la mise à jour..." },
                { "BackupGameDirFail", "Échec de la sauvegarde du répertoire de jeu actuel '{0}'. Mise à jour annulée." },
                { "FatalRollbackFail", "La mise à jour a échoué et la restauration automatique est impossible. Veuillez renommer manuellement le répertoire 'Game_old_...' en 'Game'." },
                { "CleaningUp", "Nettoyage des fichiers temporaires..." },
                { "ErrorUpdateFilesNotFound", "Erreur : Fichiers de mise à jour téléchargés non trouvés à : {0}" },
                { "ErrorUpdaterNotFound", "Erreur : Programme de mise à jour non trouvé au chemin : {0}" },
                { "FatalErrorStartingUpdate", "Erreur fatale lors du démarrage du processus de mise à jour : {0}" }
            };

            // German, under de, reached from de-DE, de-AT or de-CH through the two-letter check.
            // Like every table other than English, it has no GameStartError or CannotChangeFile
            // entry, so in a German session those two keys show the English text from step three
            // of GetString.
            Translations["de"] = new Dictionary<string, string>
            {
                { "Start", "Starten" },
                { "Ready", "Bereit" },
                { "Download", "Herunterladen" },
                { "StartGame", "Spiel starten" },
                { "RepairGame", "Spiel reparieren" },
                { "RepairGameConfirm", "Dadurch werden alle lokalen Spieldateien gelöscht und erneut heruntergeladen. Sind Sie sicher, dass Sie fortfahren möchten?" },
                { "Confirm", "Bestätigen" },
                { "Error", "Fehler" },
                { "Fail", "Fehlgeschlagen" },
                { "ServiceLinkError", "Service-Link-Fehler: {0}" },
                { "CheckLauncherUpdate", "Launcher-Update wird geprüft..." },
                { "StartGameFail1", "Spielstart fehlgeschlagen - 1" },
                { "StartGameFail2", "Spielstart fehlgeschlagen - 2 (möglicherweise fehlende DLL oder beschädigte Datei)" },
                { "StartGameFail3", "Spielstart fehlgeschlagen - 3 (Prozess-Timeout oder eingefroren)" },
                { "StartGameFailGeneric", "Spielstart fehlgeschlagen: {0}" },
                { "StartingGame", "Spiel wird gestartet..." },
                { "CheckGameIsAvailableError1", "Fehler beim Spielstart. Bitte klicken Sie auf die Reparieren-Schaltfläche. (Code: 1)" },
                { "CheckGameIsAvailableError2", "Fehler beim Spielstart. Bitte klicken Sie auf die Reparieren-Schaltfläche. (Code: 2)" },
                { "CheckGameIsAvailableError3", "Fehler beim Spielstart. Bitte klicken Sie auf die Reparieren-Schaltfläche. (Code: 3 - Datei fehlt)" },
                { "CheckGameIsAvailableError4", "Fehler beim Spielstart. Bitte klicken Sie auf die Reparieren-Schaltfläche. (Code: 4 - Dateivalidierung fehlgeschlagen)" },
                { "ValidationError", "Validierungsprozess fehlgeschlagen: {0}" },
                { "CheckLauncherVer", "Launcher-Version wird geprüft..." },
                { "CheckLauncherVerFail", "Prüfung der Launcher-Version fehlgeschlagen: {0}" },
                { "NewLauncherVer", "Neue Launcher-Version gefunden..." },
                { "GetLauncherDetailFail", "Abrufen der Launcher-Update-Details fehlgeschlagen: {0}" },
                { "CheckGameVer", "Spielversion wird geprüft..." },
                { "CheckGameVerFail", "Prüfung der Spielversion fehlgeschlagen: {0}" },
                { "FindGameVer", "Neue Spielversion gefunden..." },
                { "AllReady", "Alle Dateien sind bereit..." },
                { "GetGameDetailFail", "Abrufen der Spiel-Update-Details fehlgeschlagen: {0}" },
                { "VerifiedFiles", "{0} Dateien überprüft. Der Rest wird heruntergeladen..." },
                { "GameUpdateComplete", "Spiel-Update abgeschlossen!" },
                { "ApplyUpdateFail", "Anwenden des Spiel-Updates fehlgeschlagen: {0}" },
                { "UpdateFailRollback", "Update fehlgeschlagen, Rollback versucht. Bitte erneut versuchen." },
                { "FatalErrorNoRollback", "Fataler Fehler: Update fehlgeschlagen und konnte nicht zurückgesetzt werden! Bitte neu installieren oder den Kundendienst kontaktieren. {0}" },
                { "CheckForUpdates", "Nach Updates suchen" },
                { "GameDownloading", "Spiel wird heruntergeladen" },
                { "LauncherDownloading", "Launcher wird heruntergeladen" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Download fehlgeschlagen: {0} Dateien konnten nicht heruntergeladen werden." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "Update wird vorbereitet..." },
                { "IntegratingNewFiles", "Neue Dateien werden integriert..." },
                { "IntegratingFileProgress", "Integriere Datei: {0} / {1}" },
                { "ApplyingUpdate", "Update wird angewendet..." },
                { "BackupGameDirFail", "Sicherung des aktuellen Spielverzeichnisses '{0}' fehlgeschlagen. Update abgebrochen." },
                { "FatalRollbackFail", "Update fehlgeschlagen und konnte nicht automatisch wiederhergestellt werden. Bitte benennen Sie das Verzeichnis 'Game_old_...' manuell in 'Game' um." },
                { "CleaningUp", "Temporäre Dateien werden bereinigt..." },
                { "ErrorUpdateFilesNotFound", "Fehler: Heruntergeladene Update-Dateien nicht gefunden unter: {0}" },
                { "ErrorUpdaterNotFound", "Fehler: Updater nicht gefunden unter Pfad: {0}" },
                { "FatalErrorStartingUpdate", "Fataler Fehler beim Starten des Update-Prozesses: {0}" }
            };

            // Indonesian, under id. An id-ID culture reaches it through its two-letter code.
            // VerifiedFiles and DownloadFail here each take the single {0} count, as their English
            // entries do, so a caller passing one number gets the sentence filled and a caller
            // passing none gets the braces back unchanged.
            Translations["id"] = new Dictionary<string, string>
            {
                { "Start", "Mulai" },
                { "Ready", "Siap" },
                { "Download", "Unduh" },
                { "StartGame", "Mulai Game" },
                { "RepairGame", "Perbaiki Game" },
                { "RepairGameConfirm", "Ini akan menghapus semua file game lokal dan mengunduh ulang. Apakah Anda yakin ingin melanjutkan?" },
                { "Confirm", "Konfirmasi" },
                { "Error", "Kesalahan" },
                { "Fail", "Gagal" },
                { "ServiceLinkError", "Kesalahan Tautan Layanan: {0}" },
                { "CheckLauncherUpdate", "Memeriksa pembaruan peluncur..." },
                { "StartGameFail1", "Gagal memulai game - 1" },
                { "StartGameFail2", "Gagal memulai game - 2 (kemungkinan DLL hilang atau file rusak)" },
                { "StartGameFail3", "Gagal memulai game - 3 (proses kehabisan waktu atau macet)" },
                { "StartGameFailGeneric", "Gagal memulai game: {0}" },
                { "StartingGame", "Memulai Game..." },
                { "CheckGameIsAvailableError1", "Kesalahan Memulai Game. Silakan klik tombol Perbaiki. (Kode: 1)" },
                { "CheckGameIsAvailableError2", "Kesalahan Memulai Game. Silakan klik tombol Perbaiki. (Kode: 2)" },
                { "CheckGameIsAvailableError3", "Kesalahan Memulai Game. Silakan klik tombol Perbaiki. (Kode: 3 - File hilang)" },
                { "CheckGameIsAvailableError4", "Kesalahan Memulai Game. Silakan klik tombol Perbaiki. (Kode: 4 - Validasi file gagal)" },
                { "ValidationError", "Proses validasi gagal: {0}" },
                { "CheckLauncherVer", "Memeriksa versi peluncur..." },
                { "CheckLauncherVerFail", "Gagal memeriksa versi peluncur: {0}" },
                { "NewLauncherVer", "Versi peluncur baru ditemukan..." },
                { "GetLauncherDetailFail", "Gagal mendapatkan detail pembaruan peluncur: {0}" },
                { "CheckGameVer", "Memeriksa versi game..." },
                { "CheckGameVerFail", "Gagal memeriksa versi game: {0}" },
                { "FindGameVer", "Versi game baru ditemukan..." },
                { "AllReady", "Semua file sudah siap..." },
                { "GetGameDetailFail", "Gagal mendapatkan detail pembaruan game: {0}" },
                { "VerifiedFiles", "{0} file terverifikasi. Mengunduh sisa..." },
                { "GameUpdateComplete", "Pembaruan Game Selesai!" },
                { "ApplyUpdateFail", "Gagal menerapkan pembaruan game: {0}" },
                { "UpdateFailRollback", "Pembaruan gagal, percobaan pengembalian. Silakan coba lagi." },
                { "FatalErrorNoRollback", "Kesalahan fatal: Pembaruan gagal dan tidak dapat dikembalikan! Silakan instal ulang atau hubungi layanan pelanggan. {0}" },
                { "CheckForUpdates", "Periksa Pembaruan" },
                { "GameDownloading", "Mengunduh Game" },
                { "LauncherDownloading", "Mengunduh Peluncur" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Unduhan gagal: {0} file tidak dapat diunduh." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "Mempersiapkan pembaruan..." },
                { "IntegratingNewFiles", "Mengintegrasikan file baru..." },
                { "IntegratingFileProgress", "Mengintegrasikan file: {0} / {1}" },
                { "ApplyingUpdate", "Menerapkan pembaruan..." },
                { "BackupGameDirFail", "Gagal mencadangkan direktori game saat ini '{0}'. Pembaruan dibatalkan." },
                { "FatalRollbackFail", "Pembaruan gagal dan tidak dapat dipulihkan secara otomatis. Harap ganti nama direktori 'Game_old_...' menjadi 'Game' secara manual." },
                { "CleaningUp", "Membersihkan file sementara..." },
                { "ErrorUpdateFilesNotFound", "Kesalahan: File pembaruan yang diunduh tidak ditemukan di: {0}" },
                { "ErrorUpdaterNotFound", "Kesalahan: Updater tidak ditemukan di jalur: {0}" },
                { "FatalErrorStartingUpdate", "Kesalahan fatal saat memulai proses pembaruan: {0}" }
            };

            // Italian, under it, which both it-IT and it-CH reach. Its VersionPrefix value ends
            // with a space. GetString returns values without trimming, so any spacing stored in a
            // value reaches the caller as is.
            Translations["it"] = new Dictionary<string, string>
            {
                { "Start", "Avvia" },
                { "Ready", "Pronto" },
                { "Download", "Scarica" },
                { "StartGame", "Avvia Gioco" },
                { "RepairGame", "Ripara il Gioco" },
                { "RepairGameConfirm", "Questo eliminerà tutti i file di gioco locali e li riscaricherà. Sei sicuro di voler continuare?" },
                { "Confirm", "Conferma" },
                { "Error", "Errore" },
                { "Fail", "Fallito" },
                { "ServiceLinkError", "Errore Link Servizio: {0}" },
                { "CheckLauncherUpdate", "Controllo aggiornamenti launcher..." },
                { "StartGameFail1", "Avvio del gioco fallito - 1" },
                { "StartGameFail2", "Avvio del gioco fallito - 2 (possibile DLL mancante o file corrotto)" },
                { "StartGameFail3", "Avvio del gioco fallito - 3 (timeout o blocco del processo)" },
                { "StartGameFailGeneric", "Avvio del gioco fallito: {0}" },
                { "StartingGame", "Avvio del gioco in corso..." },
                { "CheckGameIsAvailableError1", "Errore avvio gioco. Clicca il pulsante Ripara. (Codice: 1)" },
                { "CheckGameIsAvailableError2", "Errore avvio gioco. Clicca il pulsante Ripara. (Codice: 2)" },
                { "CheckGameIsAvailableError3", "Errore avvio gioco. Clicca il pulsante Ripara. (Codice: 3 - File mancante)" },
                { "CheckGameIsAvailableError4", "Errore avvio gioco. Clicca il pulsante Ripara. (Codice: 4 - Validazione file fallita)" },
                { "ValidationError", "Processo di validazione fallito: {0}" },
                { "CheckLauncherVer", "Controllo versione launcher..." },
                { "CheckLauncherVerFail", "Controllo versione launcher fallito: {0}" },
                { "NewLauncherVer", "Trovata nuova versione del launcher..." },
                { "GetLauncherDetailFail", "Recupero dettagli aggiornamento launcher fallito: {0}" },
                { "CheckGameVer", "Controllo versione gioco..." },
                { "CheckGameVerFail", "Controllo versione gioco fallito: {0}" },
                { "FindGameVer", "Trovata nuova versione del gioco..." },
                { "AllReady", "Tutti i file sono pronti..." },
                { "GetGameDetailFail", "Recupero dettagli aggiornamento gioco fallito: {0}" },
                { "VerifiedFiles", "Verificati {0} file. Download dei rimanenti in corso..." },
                { "GameUpdateComplete", "Aggiornamento Gioco Completato!" },
                { "ApplyUpdateFail", "Applicazione aggiornamento gioco fallita: {0}" },
                { "UpdateFailRollback", "Aggiornamento fallito, tentativo di rollback. Riprova." },
                { "FatalErrorNoRollback", "Errore fatale: Aggiornamento fallito e rollback non possibile! Reinstalla o contatta il servizio clienti. {0}" },
                { "CheckForUpdates", "Controlla Aggiornamenti" },
                { "GameDownloading", "Download Gioco" },
                { "LauncherDownloading", "Download Launcher" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Download fallito: {0} file non sono stati scaricati." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "Preparazione dell'aggiornamento..." },
                { "IntegratingNewFiles", "Integrazione dei nuovi file..." },
                { "IntegratingFileProgress", "Integrazione file: {0} / {1}" },
                { "ApplyingUpdate", "Applicazione dell'aggiornamento..." },
                { "BackupGameDirFail", "Impossibile eseguire il backup della directory di gioco corrente '{0}'. Aggiornamento interrotto." },
                { "FatalRollbackFail", "Aggiornamento fallito e ripristino automatico non riuscito. Rinomina manualmente la directory 'Game_old_...' in 'Game'." },
                { "CleaningUp", "Pulizia dei file temporanei..." },
                { "ErrorUpdateFilesNotFound", "Errore: File di aggiornamento scaricati non trovati in: {0}" },
                { "ErrorUpdaterNotFound", "Errore: Updater non trovato al percorso: {0}" },
                { "FatalErrorStartingUpdate", "Errore fatale all'avvio del processo di aggiornamento: {0}" }
            };

            // Japanese, under ja, selected from ja-JP through the two-letter check.
            // FatalRollbackFail here puts the directory names in corner brackets rather than
            // single quotes. The entry has no placeholders, so the punctuation makes no difference
            // to formatting, and string.Format, if arguments are passed, returns it unchanged.
            Translations["ja"] = new Dictionary<string, string>
            {
                { "Start", "開始" },
                { "Ready", "準備完了" },
                { "Download", "ダウンロード" },
                { "StartGame", "ゲーム開始" },
                { "RepairGame", "ゲームを修復" },
                { "RepairGameConfirm", "これにより、すべてのローカルゲームファイルが削除され、再ダウンロードされます。続行してもよろしいですか？" },
                { "Confirm", "確認" },
                { "Error", "エラー" },
                { "Fail", "失敗" },
                { "ServiceLinkError", "サービスリンクエラー: {0}" },
                { "CheckLauncherUpdate", "ランチャーの更新を確認中..." },
                { "StartGameFail1", "ゲームの起動に失敗しました - 1" },
                { "StartGameFail2", "ゲームの起動に失敗しました - 2 (DLL不足またはファイル破損の可能性)" },
                { "StartGameFail3", "ゲームの起動に失敗しました - 3 (プロセスタイムアウトまたはフリーズ)" },
                { "StartGameFailGeneric", "ゲームの起動に失敗しました: {0}" },
                { "StartingGame", "ゲームを起動中..." },
                { "CheckGameIsAvailableError1", "ゲーム開始エラー。修復ボタンをクリックしてください。(コード: 1)" },
                { "CheckGameIsAvailableError2", "ゲーム開始エラー。修復ボタンをクリックしてください。(コード: 2)" },
                { "CheckGameIsAvailableError3", "ゲーム開始エラー。修復ボタンをクリックしてください。(コード: 3 - ファイルが見つかりません)" },
                { "CheckGameIsAvailableError4", "ゲーム開始エラー。修復ボタンをクリックしてください。(コード: 4 - ファイルの検証に失敗)" },
                { "ValidationError", "検証プロセスに失敗しました: {0}" },
                { "CheckLauncherVer", "ランチャーのバージョンを確認中..." },
                { "CheckLauncherVerFail", "ランチャーのバージョン確認に失敗しました: {0}" },
                { "NewLauncherVer", "新しいランチャーのバージョンが見つかりました..." },
                { "GetLauncherDetailFail", "ランチャーの更新詳細の取得に失敗しました: {0}" },
                { "CheckGameVer", "ゲームのバージョンを確認中..." },
                { "CheckGameVerFail", "ゲームのバージョン確認に失敗しました: {0}" },
                { "FindGameVer", "新しいゲームのバージョンが見つかりました..." },
                { "AllReady", "すべてのファイルの準備ができました..." },
                { "GetGameDetailFail", "ゲームの更新詳細の取得に失敗しました: {0}" },
                { "VerifiedFiles", "{0} 個のファイルを検証しました。残りをダウンロード中..." },
                { "GameUpdateComplete", "ゲームのアップデートが完了しました！" },
                { "ApplyUpdateFail", "ゲームアップデートの適用に失敗しました: {0}" },
                { "UpdateFailRollback", "アップデートに失敗し、ロールバックを試みました。再試行してください。" },
                { "FatalErrorNoRollback", "致命的なエラー: アップデートに失敗し、ロールバックできませんでした！再インストールするか、カスタマーサービスにお問い合わせください。{0}" },
                { "CheckForUpdates", "更新を確認" },
                { "GameDownloading", "ゲームをダウンロード中" },
                { "LauncherDownloading", "ランチャーをダウンロード中" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "ダウンロードに失敗しました: {0} 個のファイルをダウンロードできませんでした。" },
                { "VersionPrefix", "バージョン " },
                { "PreparingUpdate", "アップデートを準備中..." },
                { "IntegratingNewFiles", "新しいファイルを統合中..." },
                { "IntegratingFileProgress", "ファイルを統合中: {0} / {1}" },
                { "ApplyingUpdate", "アップデートを適用中..." },
                { "BackupGameDirFail", "現在のゲームディレクトリ '{0}' のバックアップに失敗しました。アップデートは中止されました。" },
                { "FatalRollbackFail", "アップデートに失敗し、自動的に復元できませんでした。「Game_old_...」ディレクトリを手動で「Game」に名前変更してください。" },
                { "CleaningUp", "一時ファイルをクリーンアップ中..." },
                { "ErrorUpdateFilesNotFound", "エラー：ダウンロードされた更新ファイルが見つかりません: {0}" },
                { "ErrorUpdaterNotFound", "エラー：アップデーターがパスに見つかりません: {0}" },
                { "FatalErrorStartingUpdate", "更新プロセスの開始中に致命的なエラーが発生しました: {0}" }
            };

            // Korean, under ko, reached from ko-KR. In a Korean session, every key this table
            // holds resolves in step one of GetString. English is consulted only for the two
            // English-only keys or for keys no table has, and those unknown keys come back as the
            // key itself.
            Translations["ko"] = new Dictionary<string, string>
            {
                { "Start", "시작" },
                { "Ready", "준비 완료" },
                { "Download", "다운로드" },
                { "StartGame", "게임 시작" },
                { "RepairGame", "게임 복구" },
                { "RepairGameConfirm", "모든 로컬 게임 파일을 삭제하고 다시 다운로드합니다. 계속하시겠습니까?" },
                { "Confirm", "확인" },
                { "Error", "오류" },
                { "Fail", "실패" },
                { "ServiceLinkError", "서비스 링크 오류: {0}" },
                { "CheckLauncherUpdate", "런처 업데이트 확인 중..." },
                { "StartGameFail1", "게임 시작 실패 - 1" },
                { "StartGameFail2", "게임 시작 실패 - 2 (DLL이 없거나 파일이 손상되었을 수 있습니다)" },
                { "StartGameFail3", "게임 시작 실패 - 3 (프로세스 시간 초과 또는 멈춤)" },
                { "StartGameFailGeneric", "게임 시작 실패: {0}" },
                { "StartingGame", "게임 시작 중..." },
                { "CheckGameIsAvailableError1", "게임 시작 오류. 복구 버튼을 클릭하십시오. (코드: 1)" },
                { "CheckGameIsAvailableError2", "게임 시작 오류. 복구 버튼을 클릭하십시오. (코드: 2)" },
                { "CheckGameIsAvailableError3", "게임 시작 오류. 복구 버튼을 클릭하십시오. (코드: 3 - 파일 없음)" },
                { "CheckGameIsAvailableError4", "게임 시작 오류. 복구 버튼을 클릭하십시오. (코드: 4 - 파일 유효성 검사 실패)" },
                { "ValidationError", "유효성 검사 프로세스 실패: {0}" },
                { "CheckLauncherVer", "런처 버전 확인 중..." },
                { "CheckLauncherVerFail", "런처 버전 확인 실패: {0}" },
                { "NewLauncherVer", "새 런처 버전 발견..." },
                { "GetLauncherDetailFail", "런처 업데이트 상세 정보 가져오기 실패: {0}" },
                { "CheckGameVer", "게임 버전 확인 중..." },
                { "CheckGameVerFail", "게임 버전 확인 실패: {0}" },
                { "FindGameVer", "새 게임 버전 발견..." },
                { "AllReady", "모든 파일이 준비되었습니다..." },
                { "GetGameDetailFail", "게임 업데이트 상세 정보 가져오기 실패: {0}" },
                { "VerifiedFiles", "{0}개 파일 확인됨. 나머지 다운로드 중..." },
                { "GameUpdateComplete", "게임 업데이트 완료!" },
                { "ApplyUpdateFail", "게임 업데이트 적용 실패: {0}" },
                { "UpdateFailRollback", "업데이트 실패, 롤백을 시도했습니다. 다시 시도하십시오." },
                { "FatalErrorNoRollback", "치명적인 오류: 업데이트에 실패했으며 롤백할 수 없습니다! 재설치하거나 고객 서비스에 문의하십시오. {0}" },
                { "CheckForUpdates", "업데이트 확인" },
                { "GameDownloading", "게임 다운로드 중" },
                { "LauncherDownloading", "런처 다운로드 중" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "다운로드 실패: {0}개의 파일을 다운로드할 수 없습니다." },
                { "VersionPrefix", "버전 " },
                { "PreparingUpdate", "업데이트 준비 중..." },
                { "IntegratingNewFiles", "새 파일 통합 중..." },
                { "IntegratingFileProgress", "파일 통합 중: {0} / {1}" },
                { "ApplyingUpdate", "업데이트 적용 중..." },
                { "BackupGameDirFail", "현재 게임 디렉터리 '{0}' 백업에 실패했습니다. 업데이트가 중단되었습니다." },
                { "FatalRollbackFail", "업데이트에 실패하여 자동으로 복원할 수 없습니다. 'Game_old_...' 디렉터리를 'Game'으로 수동으로 이름을 변경하십시오." },
                { "CleaningUp", "임시 파일 정리 중..." },
                { "ErrorUpdateFilesNotFound", "오류: 다운로드한 업데이트 파일을 다음 위치에서 찾을 수 없습니다: {0}" },
                { "ErrorUpdaterNotFound", "오류: 다음 경로에서 업데이터를 찾을 수 없습니다: {0}" },
                { "FatalErrorStartingUpdate", "업데이트 프로세스 시작 중 치명적인 오류 발생: {0}" }
            };

            // Keyed by the full name pt-PT, so only a culture with exactly that name selects it.
            // pt-BR has the two-letter code pt, and because there is no pt table it gets English
            // rather than this table. A table added under pt would be picked by the two-letter
            // check for pt-BR and would also serve as the target of the base-language step of
            // GetString in a pt-PT session.
            Translations["pt-PT"] = new Dictionary<string, string>
            {
                { "Start", "Iniciar" },
                { "Ready", "Pronto" },
                { "Download", "Transferir" },
                { "StartGame", "Iniciar Jogo" },
                { "RepairGame", "Reparar o Jogo" },
                { "RepairGameConfirm", "Isto irá apagar todos os ficheiros locais do jogo e transferi-los novamente. Tem a certeza de que quer continuar?" },
                { "Confirm", "Confirmar" },
                { "Error", "Erro" },
                { "Fail", "Falhou" },
                { "ServiceLinkError", "Erro no Link do Serviço: {0}" },
                { "CheckLauncherUpdate", "A verificar atualização do lançador..." },
                { "StartGameFail1", "Falha ao iniciar o jogo - 1" },
                { "StartGameFail2", "Falha ao iniciar o jogo - 2 (possível falta de DLL ou ficheiro corrompido)" },
                { "StartGameFail3", "Falha ao iniciar o jogo - 3 (processo excedeu o tempo limite ou congelou)" },
                { "StartGameFailGeneric", "Falha ao iniciar o jogo: {0}" },
                { "StartingGame", "A iniciar o jogo..." },
                { "CheckGameIsAvailableError1", "Erro ao Iniciar o Jogo. Por favor, clique no botão Reparar. (Código: 1)" },
                { "CheckGameIsAvailableError2", "Erro ao Iniciar o Jogo. Por favor, clique no botão Reparar. (Código: 2)" },
                { "CheckGameIsAvailableError3", "Erro ao Iniciar o Jogo. Por favor, clique no botão Reparar. (Código: 3 - Ficheiro em falta)" },
                { "CheckGameIsAvailableError4", "Erro ao Iniciar o Jogo. Por favor, clique no botão Reparar. (Código: 4 - Falha na validação do ficheiro)" },
                { "ValidationError", "Processo de validação falhou: {0}" },
                { "CheckLauncherVer", "A verificar a versão do lançador..." },
                { "CheckLauncherVerFail", "Falha ao verificar a versão do lançador: {0}" },
                { "NewLauncherVer", "Nova versão do lançador encontrada..." },
                { "GetLauncherDetailFail", "Falha ao obter os detalhes da atualização do lançador: {0}" },
                { "CheckGameVer", "A verificar a versão do jogo..." },
                { "CheckGameVerFail", "Falha ao verificar a versão do jogo: {0}" },
                { "FindGameVer", "Nova versão do jogo encontrada..." },
                { "AllReady", "Todos os ficheiros estão prontos..." },
                { "GetGameDetailFail", "Falha ao obter os detalhes da atualização do jogo: {0}" },
                { "VerifiedFiles", "{0} ficheiros verificados. A transferir os restantes..." },
                { "GameUpdateComplete", "Atualização do Jogo Concluída!" },
                { "ApplyUpdateFail", "Falha ao aplicar a atualização do jogo: {0}" },
                { "UpdateFailRollback", "A atualização falhou, tentativa de reverter. Por favor, tente novamente." },
                { "FatalErrorNoRollback", "Erro fatal: A atualização falhou e não foi possível reverter! Por favor, reinstale ou contacte o apoio ao cliente. {0}" },
                { "CheckForUpdates", "Verificar Atualizações" },
                { "GameDownloading", "A Transferir o Jogo" },
                { "LauncherDownloading", "A Transferir o Lançador" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "A transferência falhou: {0} ficheiros não puderam ser transferidos." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "A preparar a atualização..." },
                { "IntegratingNewFiles", "A integrar novos ficheiros..." },
                { "IntegratingFileProgress", "A integrar ficheiro: {0} / {1}" },
                { "ApplyingUpdate", "A aplicar a atualização..." },
                { "BackupGameDirFail", "Falha ao fazer backup do diretório de jogo atual '{0}'. Atualização abortada." },
                { "FatalRollbackFail", "A atualização falhou e não foi possível restaurar automaticamente. Por favor, renomeie manualmente o diretório 'Game_old_...' para 'Game'." },
                { "CleaningUp", "A limpar ficheiros temporários..." },
                { "ErrorUpdateFilesNotFound", "Erro: Ficheiros de atualização transferidos não encontrados em: {0}" },
                { "ErrorUpdaterNotFound", "Erro: Atualizador não encontrado no caminho: {0}" },
                { "FatalErrorStartingUpdate", "Erro fatal ao iniciar o processo de atualização: {0}" }
            };

            // Russian, under ru, reached from ru-RU through the two-letter check. Numbers inserted
            // into these templates, such as the count in VerifiedFiles, are formatted with the
            // thread's current culture, not with the language of this table.
            Translations["ru"] = new Dictionary<string, string>
            {
                { "Start", "Старт" },
                { "Ready", "Готово" },
                { "Download", "Скачать" },
                { "StartGame", "Начать игру" },
                { "RepairGame", "Восстановить игру" },
                { "RepairGameConfirm", "Это действие удалит все локальные файлы игры и загрузит их заново. Вы уверены, что хотите продолжить?" },
                { "Confirm", "Подтвердить" },
                { "Error", "Ошибка" },
                { "Fail", "Сбой" },
                { "ServiceLinkError", "Ошибка ссылки на службу: {0}" },
                { "CheckLauncherUpdate", "Проверка обновления лаунчера..." },
                { "StartGameFail1", "Не удалось запустить игру - 1" },
                { "StartGameFail2", "Не удалось запустить игру - 2 (возможно, отсутствует DLL или поврежден файл)" },
                { "StartGameFail3", "Не удалось запустить игру - 3 (процесс завис или истекло время ожидания)" },
                { "StartGameFailGeneric", "Не удалось запустить игру: {0}" },
                { "StartingGame", "Запуск игры..." },
                { "CheckGameIsAvailableError1", "Ошибка запуска игры. Пожалуйста, нажмите кнопку «Восстановить». (Код: 1)" },
                { "CheckGameIsAvailableError2", "Ошибка запуска игры. Пожалуйста, нажмите кнопку «Восстановить». (Код: 2)" },
                { "CheckGameIsAvailableError3", "Ошибка запуска игры. Пожалуйста, нажмите кнопку «Восстановить». (Код: 3 - Файл отсутствует)" },
                { "CheckGameIsAvailableError4", "Ошибка запуска игры. Пожалуйста, нажмите кнопку «Восстановить». (Код: 4 - Ошибка проверки файла)" },
                { "ValidationError", "Процесс проверки не удался: {0}" },
                { "CheckLauncherVer", "Проверка версии лаунчера..." },
                { "CheckLauncherVerFail", "Не удалось проверить версию лаунчера: {0}" },
                { "NewLauncherVer", "Найдена новая версия лаунчера..." },
                { "GetLauncherDetailFail", "Не удалось получить детали обновления лаунчера: {0}" },
                { "CheckGameVer", "Проверка версии игры..." },
                { "CheckGameVerFail", "Не удалось проверить версию игры: {0}" },
                { "FindGameVer", "Найдена новая версия игры..." },
                { "AllReady", "Все файлы готовы..." },
                { "GetGameDetailFail", "Не удалось получить детали обновления игры: {0}" },
                { "VerifiedFiles", "Проверено {0} файлов. Загрузка оставшихся..." },
                { "GameUpdateComplete", "Обновление игры завершено!" },
                { "ApplyUpdateFail", "Не удалось применить обновление игры: {0}" },
                { "UpdateFailRollback", "Обновление не удалось, предпринята попытка отката. Пожалуйста, повторите попытку." },
                { "FatalErrorNoRollback", "Критическая ошибка: Обновление не удалось, и откат невозможен! Пожалуйста, переустановите или свяжитесь со службой поддержки. {0}" },
                { "CheckForUpdates", "Проверить обновления" },
                { "GameDownloading", "Загрузка игры" },
                { "LauncherDownloading", "Загрузка лаунчера" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Сбой загрузки: {0} файлов не удалось скачать." },
                { "VersionPrefix", "Вер. " },
                { "PreparingUpdate", "Подготовка обновления..." },
                { "IntegratingNewFiles", "Интеграция новых файлов..." },
                { "IntegratingFileProgress", "Интеграция файла: {0} / {1}" },
                { "ApplyingUpdate", "Применение обновления..." },
                { "BackupGameDirFail", "Не удалось создать резервную копию текущего каталога игры '{0}'. Обновление прервано." },
                { "FatalRollbackFail", "Обновление не удалось, и автоматическое восстановление невозможно. Пожалуйста, вручную переименуйте каталог 'Game_old_...' в 'Game'." },
                { "CleaningUp", "Очистка временных файлов..." },
                { "ErrorUpdateFilesNotFound", "Ошибка: Загруженные файлы обновления не найдены по пути: {0}" },
                { "ErrorUpdaterNotFound", "Ошибка: Программа обновления не найдена по пути: {0}" },
                { "FatalErrorStartingUpdate", "Критическая ошибка при запуске процесса обновления: {0}" }
            };

            // Spanish, under es. es-ES, es-MX and the other Spanish regional cultures all share
            // this single table through the two-letter code. Each error template keeps the same
            // placeholder index as its English entry, even where the sentence puts {0} in another
            // position.
            Translations["es"] = new Dictionary<string, string>
            {
                { "Start", "Iniciar" },
                { "Ready", "Listo" },
                { "Download", "Descargar" },
                { "StartGame", "Iniciar Juego" },
                { "RepairGame", "Reparar el Juego" },
                { "RepairGameConfirm", "Esto eliminará todos los archivos locales del juego y los volverá a descargar. ¿Estás seguro de que quieres continuar?" },
                { "Confirm", "Confirmar" },
                { "Error", "Error" },
                { "Fail", "Fallo" },
                { "ServiceLinkError", "Error de enlace de servicio: {0}" },
                { "CheckLauncherUpdate", "Comprobando actualización del lanzador..." },
                { "StartGameFail1", "Fallo al iniciar el juego - 1" },
                { "StartGameFail2", "Fallo al iniciar el juego - 2 (posible DLL faltante o archivo corrupto)" },
                { "StartGameFail3", "Fallo al iniciar el juego - 3 (proceso agotó el tiempo de espera o se congeló)" },
                { "StartGameFailGeneric", "Fallo al iniciar el juego: {0}" },
                { "StartingGame", "Iniciando juego..." },
                { "CheckGameIsAvailableError1", "Error al iniciar el juego. Por favor, haz clic en el botón Reparar. (Código: 1)" },
                { "CheckGameIsAvailableError2", "Error al iniciar el juego. Por favor, haz clic en el botón Reparar. (Código: 2)" },
                { "CheckGameIsAvailableError3", "Error al iniciar el juego. Por favor, haz clic en el botón Reparar. (Código: 3 - Archivo faltante)" },
                { "CheckGameIsAvailableError4", "Error al iniciar el juego. Por favor, haz clic en el botón Reparar. (Código: 4 - Fallo en la validación del archivo)" },
                { "ValidationError", "El proceso de validación falló: {0}" },
                { "CheckLauncherVer", "Comprobando la versión del lanzador..." },
                { "CheckLauncherVerFail", "Fallo al comprobar la versión del lanzador: {0}" },
                { "NewLauncherVer", "Nueva versión del lanzador encontrada..." },
                { "GetLauncherDetailFail", "Fallo al obtener los detalles de la actualización del lanzador: {0}" },
                { "CheckGameVer", "Comprobando la versión del juego..." },
                { "CheckGameVerFail", "Fallo al comprobar la versión del juego: {0}" },
                { "FindGameVer", "Nueva versión del juego encontrada..." },
                { "AllReady", "Todos los archivos están listos..." },
                { "GetGameDetailFail", "Fallo al obtener los detalles de la actualización del juego: {0}" },
                { "VerifiedFiles", "{0} archivos verificados. Descargando el resto..." },
                { "GameUpdateComplete", "¡Actualización del juego completada!" },
                { "ApplyUpdateFail", "Fallo al aplicar la actualización del juego: {0}" },
                { "UpdateFailRollback", "La actualización falló, se intentó revertir. Por favor, inténtalo de nuevo." },
                { "FatalErrorNoRollback", "Error fatal: ¡La actualización falló y no se pudo revertir! Por favor, reinstala o contacta con el servicio de atención al cliente. {0}" },
                { "CheckForUpdates", "Buscar actualizaciones" },
                { "GameDownloading", "Descargando Juego" },
                { "LauncherDownloading", "Descargando Lanzador" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "La descarga falló: {0} archivos no se pudieron descargar." },
                { "VersionPrefix", "Ver. " },
                { "PreparingUpdate", "Preparando actualización..." },
                { "IntegratingNewFiles", "Integrando nuevos archivos..." },
                { "IntegratingFileProgress", "Integrando archivo: {0} / {1}" },
                { "ApplyingUpdate", "Aplicando actualización..." },
                { "BackupGameDirFail", "No se pudo hacer una copia de seguridad del directorio del juego actual '{0}'. Actualización cancelada." },
                { "FatalRollbackFail", "La actualización falló y no se pudo restaurar automáticamente. Por favor, renombra manualmente el directorio 'Game_old_...' a 'Game'." },
                { "CleaningUp", "Limpiando archivos temporales..." },
                { "ErrorUpdateFilesNotFound", "Error: No se encontraron los archivos de actualización descargados en: {0}" },
                { "ErrorUpdaterNotFound", "Error: No se encontró el actualizador en la ruta: {0}" },
                { "FatalErrorStartingUpdate", "Error fatal al iniciar el proceso de actualización: {0}" }
            };

            // Thai, under th, reached from th-TH. GetString adds no punctuation or spacing of its
            // own, so whatever ending a value has here, with or without a full stop, is exactly
            // what the caller receives.
            Translations["th"] = new Dictionary<string, string>
            {
                { "Start", "เริ่ม" },
                { "Ready", "พร้อม" },
                { "Download", "ดาวน์โหลด" },
                { "StartGame", "เริ่มเกม" },
                { "RepairGame", "ซ่อมแซมเกม" },
                { "RepairGameConfirm", "การดำเนินการนี้จะลบไฟล์เกมในเครื่องทั้งหมดและดาวน์โหลดใหม่ คุณแน่ใจหรือไม่ว่าต้องการดำเนินการต่อ" },
                { "Confirm", "ยืนยัน" },
                { "Error", "ข้อผิดพลาด" },
                { "Fail", "ล้มเหลว" },
                { "ServiceLinkError", "ข้อผิดพลาดลิงก์บริการ: {0}" },
                { "CheckLauncherUpdate", "กำลังตรวจสอบการอัปเดตตัวเรียกใช้..." },
                { "StartGameFail1", "การเริ่มเกมล้มเหลว - 1" },
                { "StartGameFail2", "การเริ่มเกมล้มเหลว - 2 (อาจไม่มี DLL หรือไฟล์เสียหาย)" },
                { "StartGameFail3", "การเริ่มเกมล้มเหลว - 3 (กระบวนการหมดเวลาหรือค้าง)" },
                { "StartGameFailGeneric", "การเริ่มเกมล้มเหลว: {0}" },
                { "StartingGame", "กำลังเริ่มเกม..." },
                { "CheckGameIsAvailableError1", "ข้อผิดพลาดในการเริ่มเกม โปรดคลิกปุ่มซ่อมแซม (รหัส: 1)" },
                { "CheckGameIsAvailableError2", "ข้อผิดพลาดในการเริ่มเกม โปรดคลิกปุ่มซ่อมแซม (รหัส: 2)" },
                { "CheckGameIsAvailableError3", "ข้อผิดพลาดในการเริ่มเกม โปรดคลิกปุ่มซ่อมแซม (รหัส: 3 - ไม่พบไฟล์)" },
                { "CheckGameIsAvailableError4", "ข้อผิดพลาดในการเริ่มเกม โปรดคลิกปุ่มซ่อมแซม (รหัส: 4 - การตรวจสอบไฟล์ล้มเหลว)" },
                { "ValidationError", "กระบวนการตรวจสอบล้มเหลว: {0}" },
                { "CheckLauncherVer", "กำลังตรวจสอบเวอร์ชันตัวเรียกใช้..." },
                { "CheckLauncherVerFail", "การตรวจสอบเวอร์ชันตัวเรียกใช้ล้มเหลว: {0}" },
                { "NewLauncherVer", "พบเวอร์ชันใหม่ของตัวเรียกใช้..." },
                { "GetLauncherDetailFail", "การรับรายละเอียดการอัปเดตตัวเรียกใช้ล้มเหลว: {0}" },
                { "CheckGameVer", "กำลังตรวจสอบเวอร์ชันเกม..." },
                { "CheckGameVerFail", "การตรวจสอบเวอร์ชันเกมล้มเหลว: {0}" },
                { "FindGameVer", "พบเวอร์ชันใหม่ของเกม..." },
                { "AllReady", "ไฟล์ทั้งหมดพร้อมแล้ว..." },
                { "GetGameDetailFail", "การรับรายละเอียดการอัปเดตเกมล้มเหลว: {0}" },
                { "VerifiedFiles", "ตรวจสอบแล้ว {0} ไฟล์ กำลังดาวน์โหลดส่วนที่เหลือ..." },
                { "GameUpdateComplete", "อัปเดตเกมเสร็จสมบูรณ์!" },
                { "ApplyUpdateFail", "การใช้การอัปเดตเกมล้มเหลว: {0}" },
                { "UpdateFailRollback", "การอัปเดตล้มเหลว พยายามย้อนกลับ โปรดลองอีกครั้ง" },
                { "FatalErrorNoRollback", "ข้อผิดพลาดร้ายแรง: การอัปเดตล้มเหลวและไม่สามารถย้อนกลับได้! โปรดติดตั้งใหม่หรือติดต่อฝ่ายบริการลูกค้า {0}" },
                { "CheckForUpdates", "ตรวจสอบการอัปเดต" },
                { "GameDownloading", "กำลังดาวน์โหลดเกม" },
                { "LauncherDownloading", "กำลังดาวน์โหลดตัวเรียกใช้" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "การดาวน์โหลดล้มเหลว: ไม่สามารถดาวน์โหลดไฟล์ได้ {0} ไฟล์" },
                { "VersionPrefix", "เวอร์ชัน " },
                { "PreparingUpdate", "กำลังเตรียมการอัปเดต..." },
                { "IntegratingNewFiles", "กำลังรวมไฟล์ใหม่..." },
                { "IntegratingFileProgress", "กำลังรวมไฟล์: {0} / {1}" },
                { "ApplyingUpdate", "กำลังใช้การอัปเดต..." },
                { "BackupGameDirFail", "ไม่สามารถสำรองข้อมูลไดเรกทอรีเกมปัจจุบัน '{0}' ได้ การอัปเดตถูกยกเลิก" },
                { "FatalRollbackFail", "การอัปเดตล้มเหลวและไม่สามารถกู้คืนโดยอัตโนมัติได้ โปรดเปลี่ยนชื่อไดเรกทอรี 'Game_old_...' เป็น 'Game' ด้วยตนเอง" },
                { "CleaningUp", "กำลังล้างไฟล์ชั่วคราว..." },
                { "ErrorUpdateFilesNotFound", "ข้อผิดพลาด: ไม่พบไฟล์อัปเดตที่ดาวน์โหลดที่: {0}" },
                { "ErrorUpdaterNotFound", "ข้อผิดพลาด: ไม่พบตัวอัปเดตที่พาธ: {0}" },
                { "FatalErrorStartingUpdate", "ข้อผิดพลาดร้ายแรงเมื่อเริ่มกระบวนการอัปเดต: {0}" }
            };

            Translations["tr"] = new Dictionary<string, string>
            {
                { "Start", "Başlat" },
                { "Ready", "Hazır" },
                { "Download", "İndir" },
                { "StartGame", "Oyunu Başlat" },
                { "RepairGame", "Oyunu Onar" },
                { "RepairGameConfirm", "Bu işlem tüm yerel oyun dosyalarını silecek ve yeniden indirecektir. Devam etmek istediğinizden emin misiniz?" },
                { "Confirm", "Onayla" },
                { "Error", "Hata" },
                { "Fail", "Başarısız" },
                { "ServiceLinkError", "Hizmet Bağlantı Hatası: {0}" },
                { "CheckLauncherUpdate", "Başlatıcı güncellemesi kontrol ediliyor..." },
                { "StartGameFail1", "Oyun başlatılamadı - 1" },
                { "StartGameFail2", "Oyun başlatılamadı - 2 (olası eksik DLL veya dosya bozulması)" },
                { "StartGameFail3", "Oyun başlatılamadı - 3 (işlem zaman aşımına uğradı veya dondu)" },
                { "StartGameFailGeneric", "Oyun başlatılamadı: {0}" },
                { "StartingGame", "Oyun başlatılıyor..." },
                { "CheckGameIsAvailableError1", "Oyun Başlatma Hatası. Lütfen Onar düğmesine tıklayın. (Kod: 1)" },
                { "CheckGameIsAvailableError2", "Oyun Başlatma Hatası. Lütfen Onar düğmesine tıklayın. (Kod: 2)" },
                { "CheckGameIsAvailableError3", "Oyun Başlatma Hatası. Lütfen Onar düğmesine tıklayın. (Kod: 3 - Dosya eksik)" },
                { "CheckGameIsAvailableError4", "Oyun Başlatma Hatası. Lütfen Onar düğmesine tıklayın. (Kod: 4 - Dosya doğrulaması başarısız)" },
                { "ValidationError", "Doğrulama işlemi başarısız oldu: {0}" },
                { "CheckLauncherVer", "Başlatıcı sürümü kontrol ediliyor..." },
                { "CheckLauncherVerFail", "Başlatıcı sürümü kontrol edilemedi: {0}" },
                { "NewLauncherVer", "Yeni başlatıcı sürümü bulundu..." },
                { "GetLauncherDetailFail", "Başlatıcı güncelleme ayrıntıları alınamadı: {0}" },
                { "CheckGameVer", "Oyun sürümü kontrol ediliyor..." },
                { "CheckGameVerFail", "Oyun sürümü kontrol edilemedi: {0}" },
                { "FindGameVer", "Yeni oyun sürümü bulundu..." },
                { "AllReady", "Tüm dosyalar hazır..." },
                { "GetGameDetailFail", "Oyun güncelleme ayrıntıları alınamadı: {0}" },
                { "VerifiedFiles", "{0} dosya doğrulandı. Kalanlar indiriliyor..." },
                { "GameUpdateComplete", "Oyun Güncellemesi Tamamlandı!" },
                { "ApplyUpdateFail", "Oyun güncellemesi uygulanamadı: {0}" },
                { "UpdateFailRollback", "Güncelleme başarısız oldu, geri alma denendi. Lütfen tekrar deneyin." },
                { "FatalErrorNoRollback", "Kritik hata: Güncelleme başarısız oldu ve geri alınamadı! Lütfen yeniden yükleyin veya müşteri hizmetleriyle iletişime geçin. {0}" },
                { "CheckForUpdates", "Güncellemeleri Kontrol Et" },
                { "GameDownloading", "Oyun İndiriliyor" },
                { "LauncherDownloading", "Başlatıcı İndiriliyor" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "İndirme başarısız: {0} dosya indirilemedi." },
                { "VersionPrefix", "Sürüm " },
                { "PreparingUpdate", "Güncelleme hazırlanıyor..." },
                { "IntegratingNewFiles", "Yeni dosyalar birleştiriliyor..." },
                { "IntegratingFileProgress", "Dosya birleştiriliyor: {0} / {1}" },
                { "ApplyingUpdate", "Güncelleme uygulanıyor..." },
                { "BackupGameDirFail", "Mevcut oyun dizini '{0}' yedeklenemedi. Güncelleme iptal edildi." },
                { "FatalRollbackFail", "Güncelleme başarısız oldu ve otomatik olarak geri yüklenemedi. Lütfen 'Game_old_...' dizinini manuel olarak 'Game' olarak yeniden adlandırın." },
                { "CleaningUp", "Geçici dosyalar temizleniyor..." },
                { "ErrorUpdateFilesNotFound", "Hata: İndirilen güncelleme dosyaları şurada bulunamadı: {0}" },
                { "ErrorUpdaterNotFound", "Hata: Güncelleyici yolda bulunamadı: {0}" },
                { "FatalErrorStartingUpdate", "Güncelleme işlemi başlatılırken önemli hata: {0}" }
            };

            // Vietnamese, under vi, reached from vi-VN. IntegratingFileProgress expects two
            // arguments, the current count and the total. With only one, string.Format throws
            // FormatException and GetString returns this template with its braces intact.
            Translations["vi"] = new Dictionary<string, string>
            {
                { "Start", "Bắt đầu" },
                { "Ready", "Sẵn sàng" },
                { "Download", "Tải xuống" },
                { "StartGame", "Bắt đầu trò chơi" },
                { "RepairGame", "Sửa chữa trò chơi" },
                { "RepairGameConfirm", "Thao tác này sẽ xóa tất cả các tệp trò chơi cục bộ và tải xuống lại. Bạn có chắc chắn muốn tiếp tục không?" },
                { "Confirm", "Xác nhận" },
                { "Error", "Lỗi" },
                { "Fail", "Thất bại" },
                { "ServiceLinkError", "Lỗi liên kết dịch vụ: {0}" },
                { "CheckLauncherUpdate", "Đang kiểm tra cập nhật trình khởi chạy..." },
                { "StartGameFail1", "Không thể bắt đầu trò chơi - 1" },
                { "StartGameFail2", "Không thể bắt đầu trò chơi - 2 (có thể thiếu DLL hoặc tệp bị hỏng)" },
                { "StartGameFail3", "Không thể bắt đầu trò chơi - 3 (quá trình hết thời gian chờ hoặc bị treo)" },
                { "StartGameFailGeneric", "Không thể bắt đầu trò chơi: {0}" },
                { "StartingGame", "Đang bắt đầu trò chơi..." },
                { "CheckGameIsAvailableError1", "Lỗi Khởi động Trò chơi. Vui lòng nhấp vào nút Sửa chữa. (Mã: 1)" },
                { "CheckGameIsAvailableError2", "Lỗi Khởi động Trò chơi. Vui lòng nhấp vào nút Sửa chữa. (Mã: 2)" },
                { "CheckGameIsAvailableError3", "Lỗi Khởi động Trò chơi. Vui lòng nhấp vào nút Sửa chữa. (Mã: 3 - Thiếu tệp)" },
                { "CheckGameIsAvailableError4", "Lỗi Khởi động Trò chơi. Vui lòng nhấp vào nút Sửa chữa. (Mã: 4 - Xác thực tệp thất bại)" },
                { "ValidationError", "Quá trình xác thực thất bại: {0}" },
                { "CheckLauncherVer", "Đang kiểm tra phiên bản trình khởi chạy..." },
                { "CheckLauncherVerFail", "Kiểm tra phiên bản trình khởi chạy thất bại: {0}" },
                { "NewLauncherVer", "Đã tìm thấy phiên bản trình khởi chạy mới..." },
                { "GetLauncherDetailFail", "Lấy chi tiết cập nhật trình khởi chạy thất bại: {0}" },
                { "CheckGameVer", "Đang kiểm tra phiên bản trò chơi..." },
                { "CheckGameVerFail", "Kiểm tra phiên bản trò chơi thất bại: {0}" },
                { "FindGameVer", "Đã tìm thấy phiên bản trò chơi mới..." },
                { "AllReady", "Tất cả các tệp đã sẵn sàng..." },
                { "GetGameDetailFail", "Lấy chi tiết cập nhật trò chơi thất bại: {0}" },
                { "VerifiedFiles", "Đã xác minh {0} tệp. Đang tải xuống phần còn lại..." },
                { "GameUpdateComplete", "Cập nhật trò chơi hoàn tất!" },
                { "ApplyUpdateFail", "Áp dụng cập nhật trò chơi thất bại: {0}" },
                { "UpdateFailRollback", "Cập nhật thất bại, đã thử khôi phục. Vui lòng thử lại." },
                { "FatalErrorNoRollback", "Lỗi nghiêm trọng: Cập nhật thất bại và không thể khôi phục! Vui lòng cài đặt lại hoặc liên hệ dịch vụ khách hàng. {0}" },
                { "CheckForUpdates", "Kiểm tra cập nhật" },
                { "GameDownloading", "Đang tải trò chơi" },
                { "LauncherDownloading", "Đang tải trình khởi chạy" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "Tải xuống thất bại: không thể tải {0} tệp." },
                { "VersionPrefix", "Phiên bản " },
                { "PreparingUpdate", "Đang chuẩn bị cập nhật..." },
                { "IntegratingNewFiles", "Đang tích hợp các tệp mới..." },
                { "IntegratingFileProgress", "Đang tích hợp tệp: {0} / {1}" },
                { "ApplyingUpdate", "Đang áp dụng cập nhật..." },
                { "BackupGameDirFail", "Không thể sao lưu thư mục trò chơi hiện tại '{0}'. Đã hủy cập nhật." },
                { "FatalRollbackFail", "Cập nhật thất bại và không thể tự động khôi phục. Vui lòng đổi tên thủ công thư mục 'Game_old_...' thành 'Game'." },
                { "CleaningUp", "Đang dọn dẹp các tệp tạm thời..." },
                { "ErrorUpdateFilesNotFound", "Lỗi: Không tìm thấy tệp cập nhật đã tải xuống tại: {0}" },
                { "ErrorUpdaterNotFound", "Lỗi: Không tìm thấy trình cập nhật tại đường dẫn: {0}" },
                { "FatalErrorStartingUpdate", "Lỗi nghiêm trọng khi bắt đầu quá trình cập nhật: {0}" }
            };

            // Hindi, under hi, reached from hi-IN. It is the last table added, and the language
            // selection that follows must stay after all of these assignments, because it decides
            // by checking which codes Translations already contains.
            Translations["hi"] = new Dictionary<string, string>
            {
                { "Start", "शुरू करें" },
                { "Ready", "तैयार" },
                { "Download", "डाउनलोड करें" },
                { "StartGame", "खेल शुरू करें" },
                { "RepairGame", "खेल की मरम्मत करें" },
                { "RepairGameConfirm", "यह सभी स्थानीय गेम फ़ाइलों को हटा देगा और फिर से डाउनलोड करेगा। क्या आप वाकई जारी रखना चाहते हैं?" },
                { "Confirm", "पुष्टि करें" },
                { "Error", "त्रुटि" },
                { "Fail", "विफल" },
                { "ServiceLinkError", "सेवा लिंक त्रुटि: {0}" },
                { "CheckLauncherUpdate", "लॉन्चर अपडेट की जाँच हो रही है..." },
                { "StartGameFail1", "खेल शुरू करने में विफल - 1" },
                { "StartGameFail2", "खेल शुरू करने में विफल - 2 (संभावित DLL गुम या फ़ाइल भ्रष्टाचार)" },
                { "StartGameFail3", "खेल शुरू करने में विफल - 3 (प्रक्रिया का समय समाप्त या जमी हुई)" },
                { "StartGameFailGeneric", "खेल शुरू करने में विफल: {0}" },
                { "StartingGame", "खेल शुरू हो रहा है..." },
                { "CheckGameIsAvailableError1", "गेम प्रारंभ त्रुटि। कृपया मरम्मत बटन पर क्लिक करें। (कोड: 1)" },
                { "CheckGameIsAvailableError2", "गेम प्रारंभ त्रुटि। कृपया मरम्मत बटन पर क्लिक करें। (कोड: 2)" },
                { "CheckGameIsAvailableError3", "गेम प्रारंभ त्रुटि। कृपया मरम्मत बटन पर क्लिक करें। (कोड: 3 - फ़ाइल गुम)" },
                { "CheckGameIsAvailableError4", "गेम प्रारंभ त्रुटि। कृपया मरम्मत बटन पर क्लिक करें। (कोड: 4 - फ़ाइल सत्यापन विफल)" },
                { "ValidationError", "सत्यापन प्रक्रिया विफल: {0}" },
                { "CheckLauncherVer", "लॉन्चर संस्करण की जाँच हो रही है..." },
                { "CheckLauncherVerFail", "लॉन्चर संस्करण की जाँच करने में विफल: {0}" },
                { "NewLauncherVer", "नया लॉन्चर संस्करण मिला..." },
                { "GetLauncherDetailFail", "लॉन्चर अपडेट विवरण प्राप्त करने में विफल: {0}" },
                { "CheckGameVer", "गेम संस्करण की जाँच हो रही है..." },
                { "CheckGameVerFail", "गेम संस्करण की जाँच करने में विफल: {0}" },
                { "FindGameVer", "नया गेम संस्करण मिला..." },
                { "AllReady", "सभी फाइलें तैयार हैं..." },
                { "GetGameDetailFail", "गेम अपडेट विवरण प्राप्त करने में विफल: {0}" },
                { "VerifiedFiles", "{0} फ़ाइलों का सत्यापन किया गया। शेष डाउनलोड हो रहा है..." },
                { "GameUpdateComplete", "गेम अपडेट पूरा हुआ!" },
                { "ApplyUpdateFail", "गेम अपडेट लागू करने में विफल: {0}" },
                { "UpdateFailRollback", "अपडेट विफल, रोलबैक का प्रयास किया गया। कृपया पुनः प्रयास करें।" },
                { "FatalErrorNoRollback", "घातक त्रुटि: अपडेट विफल हो गया और रोलबैक नहीं किया जा सका! कृपया पुनः इंस्टॉल करें या ग्राहक सेवा से संपर्क करें। {0}" },
                { "CheckForUpdates", "अपडेट की जाँच करें" },
                { "GameDownloading", "गेम डाउनलोड हो रहा है" },
                { "LauncherDownloading", "लॉन्चर डाउनलोड हो रहा है" },
                { "DownloadProgress", "{0}: {1:P2} ({2} / {3})" },
                { "DownloadFail", "डाउनलोड विफल: {0} फाइलें डाउनलोड नहीं हो सकीं।" },
                { "VersionPrefix", "संस्करण " },
                { "PreparingUpdate", "अपडेट तैयार हो रहा है..." },
                { "IntegratingNewFiles", "नई फ़ाइलों को एकीकृत किया जा रहा है..." },
                { "IntegratingFileProgress", "फ़ाइल एकीकृत हो रही है: {0} / {1}" },
                { "ApplyingUpdate", "अपडेट लागू हो रहा है..." },
                { "BackupGameDirFail", "मौजूदा गेम डायरेक्टरी '{0}' का बैकअप लेने में विफल। अपडेट रद्द कर दिया गया।" },
                { "FatalRollbackFail", "अपडेट विफल हो गया और स्वचालित रूप से पुनर्स्थापित नहीं किया जा सका। कृपया 'Game_old_...' डायरेक्टरी का नाम मैन्युअल रूप से 'Game' में बदलें।" },
                { "CleaningUp", "अस्थायी फ़ाइलों को साफ़ किया जा रहा है..." },
                { "ErrorUpdateFilesNotFound", "त्रुटि: डाउनलोड की गई अपडेट फ़ाइलें यहाँ नहीं मिलीं: {0}" },
                { "ErrorUpdaterNotFound", "त्रुटि: अपडेटर पथ पर नहीं मिला: {0}" },
                { "FatalErrorStartingUpdate", "अपडेट प्रक्रिया शुरू करते समय घातक त्रुटि: {0}" }
            };

            // Prefer the full culture name (e.g. zh-CN), then the two-letter language, then English.
            string cultureName = CultureInfo.CurrentUICulture.Name;
            // The neutral language code: en for en-US, pt for pt-BR, zh for zh-TW. Read from the
            // same UI culture as the full name above, so the two values always describe one
            // culture.
            string languageName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            // The full-name check is the only way to select zh-CN, zh-TW or pt-PT, because their
            // two-letter codes zh and pt are not keys. The comparison is case-sensitive.
            // CultureInfo writes names with a lowercase language and an uppercase region, which is
            // also how these keys are spelled.
            if (Translations.ContainsKey(cultureName))
            {
                // The culture name is now a table key, so step one of GetString looks in this
                // table.
                _currentLanguage = cultureName;
                // Returning here matters: without it, control would run on to the final assignment
                // and reset every session to English, even after an exact match.
                return;
            }

            // Second chance for regional cultures: en-GB gives en and fr-CA gives fr, both keys.
            // pt-BR gives pt and zh-HK gives zh, neither of which is a key, so those continue to
            // the English fallback.
            if (Translations.ContainsKey(languageName))
            {
                // Stores the neutral code, such as de, so a de-AT session uses the German table.
                _currentLanguage = languageName;
                // Same reason as the earlier return: without it, the next line would replace this
                // match with English.
                return;
            }

            // Reached by every culture that neither check matched, for example pt-BR, zh-HK or
            // zh-SG. The English table then answers every key in step one of GetString.
            _currentLanguage = DefaultLanguage;
        }
    }
}
