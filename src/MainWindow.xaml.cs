/*
 * Runs a launcher window that checks remote version endpoints for the launcher and the game,
 * downloads changed files into backup folders, rebuilds the game folder from them, and then starts
 * the game. Control runs from Loaded through StartUpdateFlow, which awaits the launcher check,
 * then the game check, then calls StartGame. A launcher update ends by moving launcher_backup next
 * to the launcher folder, starting the updater executable and shutting down. RemoteLauncherVer,
 * RemoteGameVer and the two raw detail JSON strings are filled by the check methods and reused
 * later to build CDN URLs and config file names, so each version check must finish before its
 * download and save steps run. Manifests are JSON arrays whose entries are [relative path, MD5,
 * size], and a verified.mark file in Game/config decides whether StartGame launches or offers a
 * reinstall.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Launcher.Scripts;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Controls;

namespace Launcher
{
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The log file lives in the user's temp folder and is appended to on every run. Every Log
        /// call writes to this one path.
        /// </summary>
        private static readonly string LogFilePath = Path.Combine(Path.GetTempPath(), "LastZ_Guardian.log");

        // DPI 感知常量
        // -1 = DPI_AWARENESS_CONTEXT_UNAWARE（不感知 DPI）
        private static readonly IntPtr DPI_AWARENESS_CONTEXT_UNAWARE = new IntPtr(-1);

        /// <summary>
        /// This is the raw import. Callers use SafeSetThreadDpiAwarenessContext instead, so that a
        /// missing export on older systems does not escape as an exception.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetThreadDpiAwarenessContext", SetLastError = true)]
        private static extern IntPtr SetThreadDpiAwarenessContext_Native(IntPtr dpiContext);

        /// <summary>
        /// 安全调用 SetThreadDpiAwarenessContext（支持旧版 Windows）
        /// </summary>
        private static IntPtr SafeSetThreadDpiAwarenessContext(IntPtr dpiContext)
        {
            // On success this returns the thread's previous context. Any exception gives
            // IntPtr.Zero, and StartGame reads that as "nothing to restore".
            try
            {
                // A NULL return from the native call also comes back as IntPtr.Zero, so a failed
                // call and a missing API look the same to callers.
                return SetThreadDpiAwarenessContext_Native(dpiContext);
            }
            catch (EntryPointNotFoundException)
            {
                // 旧版 Windows 没有此 API
                return IntPtr.Zero;
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        private static void Log(string message)
        {
            // Errors are swallowed so that a locked or unwritable log file never breaks the update
            // or launch flow.
            try
            {
                Console.WriteLine(message);
                // Each entry is one CRLF-terminated line in the form "yyyy-MM-dd
                // HH:mm:ss.fff[Launcher] - message", using local time.
                File.AppendAllText(LogFilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}[Launcher] - {message}\r\n");
            }
            catch { }
        }

        /// <summary>
        /// This backs the version label. It stays null until MainWindow_Loaded finds a local
        /// launcher version above zero.
        /// </summary>
        private string _versionText;
        public string VersionText
        {
            get => _versionText;
            set
            {
                // PropertyChanged is raised only when the value actually changes, so repeated
                // progress updates with the same text cause no UI work.
                if (_versionText != value)
                {
                    _versionText = value;
                    OnPropertyChanged("VersionText");
                }
            }
        }

        /// <summary>
        /// The initial localized texts are read while the fields are initialized, before
        /// InitializeComponent runs, so LocalizationManager must already be usable when the window
        /// is built.
        /// </summary>
        private string _startBtnText = LocalizationManager.GetString("Start");
        public string StartBtnText
        {
            get => _startBtnText;
            set
            {
                if (_startBtnText != value)
                {
                    _startBtnText = value;
                    OnPropertyChanged("StartBtnText");
                }
            }
        }

        /// <summary>
        /// ProgressText is the single status line. ShowMessage, the download progress callback and
        /// the update Progress&lt;T&gt; all write to it.
        /// </summary>
        private string _progressText = LocalizationManager.GetString("Ready");
        public string ProgressText
        {
            get => _progressText;
            set
            {
                if (_progressText != value)
                {
                    _progressText = value;
                    OnPropertyChanged("ProgressText");
                }
            }
        }

        /// <summary>
        /// ButtonText is changed twice during the flow: to "CheckForUpdates" on load and to
        /// "CheckLauncherUpdate" when a flow starts.
        /// </summary>
        private string _buttonText = LocalizationManager.GetString("Download");
        public string ButtonText
        {
            get => _buttonText;
            set
            {
                if (_buttonText != value)
                {
                    _buttonText = value;
                    OnPropertyChanged("ButtonText");
                }
            }
        }
        
        
        /// <summary>
        /// Both values stay 0 until a version check parses a server reply. DownloadGameRes puts
        /// them into the CDN folder name, and ReSaveLauncherConfig and ReSaveGameConfig put them
        /// into the config file name.
        /// </summary>
        private int RemoteLauncherVer = 0;
        private int RemoteGameVer = 0;
        
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised through Dispatcher.Invoke, so setters can be called from thread-pool
        /// code. The calling thread blocks until the UI thread has handled the notification.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
             // The setters pass their names explicitly, so the CallerMemberName default is only
             // used if a caller leaves the argument out.
             this.Dispatcher.Invoke(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
        }
        
        /// <summary>
        /// These hold the raw detail JSON text from the server. It is written to disk verbatim only
        /// after the matching download or apply step succeeds, and is empty until the detail
        /// request completes.
        /// </summary>
        private string remoteLauncherResDetail = "";
        private string remoteGameResDetail = "";

        public MainWindow()
        {
            InitializeComponent();
            // Setting the window as its own DataContext lets the XAML bind directly to
            // VersionText, ProgressText, StartBtnText and ButtonText.
            this.DataContext = this;
            // The update flow is deferred to Loaded so that named elements such as StartButton and
            // the progress bar exist before the flow touches them.
            this.Loaded += MainWindow_Loaded;
        }

        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A value of 0 or less leaves the version label empty.
            int localLauncherVer = VersionHelper.GetLocalVersion(GameType.Launcher);
            if (localLauncherVer > 0)
            {
                VersionText = $"Ver.{localLauncherVer}";
            }

            ButtonText = LocalizationManager.GetString("CheckForUpdates");
            // StartButton stays hidden while a flow runs. The methods below show it again only
            // when something fails and the user needs to retry.
            StartButton.Visibility = Visibility.Collapsed;

            // The short wait lets the window show before any network work starts.
            await Task.Delay(500);

            LogToServer("Launcher_Init");
            // StartUpdateFlow is async void, so Loaded returns here and does not observe the
            // flow's progress or errors.
            StartUpdateFlow();
        }

        private void LogToServer(string action)
        {
            // The payload carries only the action name. Any other fields sent with it come from
            // HttpRequest.
            var data = new System.Collections.Generic.Dictionary<string, string>
            {
                { "action", action }
            };
            // The returned task is not awaited, so the UI never waits on these analytics posts and
            // their failures never reach this method.
            HttpRequest.PostJsonAsync(data);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets the user drag the borderless window by any surface. It only works
            // inside a left-button-down handler like this one.
            this.DragMove();
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            // Retrying restarts the whole sequence, including the launcher version check.
            StartUpdateFlow();
        }
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
        private void ServiceButton_Click(object sender, RoutedEventArgs e)
        {
            OpenZendesk();
        }
        private void FixButton_Click(object sender, RoutedEventArgs e)
        {
            // FixGame asks for confirmation before it deletes anything.
            FixGame();
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        
        private void FixGame()
        {
            // The user must confirm. Cancel leaves every file untouched.
            string title = LocalizationManager.GetString("RepairGameConfirm");
            string caption = LocalizationManager.GetString("Confirm");
            MessageBoxResult result = MessageBox.Show(title, caption, MessageBoxButton.OKCancel,  MessageBoxImage.Warning);
            if (result == MessageBoxResult.OK)
            {
                // The mark is cleared first. If the folder deletions below fail partway, a later
                // StartGame still will not treat the leftovers as verified.
                ClearGameVerifiedMark();
                // TrimEnd is needed because BaseDirectory ends with a separator, and
                // GetDirectoryName would otherwise return the launcher folder itself. For example,
                // "C:\App\Launcher\" becomes "C:\App\Launcher" and then "C:\App".
                string rootDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
                string gameDir = Path.Combine(rootDir, "Game");
                // Game_next is the staging folder built by ApplyGameUpdate_SafeIncremental. A
                // leftover one is removed along with Game.
                string backupDir = Path.Combine(rootDir, "Game_next");
                try
                {
                    if (Directory.Exists(gameDir))
                    {
                        Directory.Delete(gameDir, true);
                    }
                    if (Directory.Exists(backupDir))
                    {
                        Directory.Delete(backupDir, true);
                    }
                }
                catch (Exception ex)
                {
                    // On a deletion error the flow is not rerun, so the user sees the exception
                    // message and can try the repair again.
                    MessageBox.Show(ex.Message, LocalizationManager.GetString("Error"));
                    return;
                }
                // With Game gone, GetLocalGameDetail finds no local manifest, so any download this
                // flow triggers compares against an empty local list.
                StartUpdateFlow();
            }
        }
        

        private void OpenZendesk()
        {
            // The uid parameter is added only when SettingsManager returns a UUID. Its value is
            // the CryptoUtils.EncryptAES output appended as is, with no URL escaping here.
            string uuid = SettingsManager.GetUUID();
            string url = "https://support.example/#/customerService?";
            if (!string.IsNullOrEmpty(uuid))
            {
                url = "https://support.example/#/customerService?uid=" + CryptoUtils.EncryptAES(uuid);
            }

            // The Web window is owned by this window, so it stays above the launcher and closes
            // together with it.
            Web web = new Web(url);
            web.Owner = this;
            web.Show();
            
        }
        
        private async void StartUpdateFlow()
        {
            // Hidden at the start of every flow. Individual failure paths show it again.
            StartButton.Visibility = Visibility.Collapsed;
            ButtonText = LocalizationManager.GetString("CheckLauncherUpdate");
            // The launcher check comes first because a launcher update ends in StartUpdateProcess,
            // which starts the updater and shuts this application down.
            await CheckLauncherVersionAsync();

            // The game steps are skipped when Application.Current is null.
            if (Application.Current == null) return;

            await CheckGameVersionAsync();
            // StartGame runs even when the game check failed. Its IsGameVerified test then decides
            // between launching and offering a reinstall.
            StartGame();
        }
        
        private async void StartGame()
        {
            StartButton.Visibility = Visibility.Collapsed;
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            // The game folder is a sibling of the launcher folder. For "C:\App\Launcher\" this
            // resolves to "C:\App\Game".
            string gameDirPath = Path.GetFullPath(Path.Combine(currentDir, "..", "Game"));
            string gameExePath = Path.Combine(gameDirPath, "Survival.exe");

            // Verification here only checks the mark file, its version, the game folder and the
            // executable. It does not hash any files.
            if (!IsGameVerified())
            {
                MessageBoxButton confirmButton = MessageBoxButton.OKCancel;
                if (MessageBox.Show(LocalizationManager.GetString("CheckGameIsAvailableError1"), LocalizationManager.GetString("Error"), confirmButton) == MessageBoxResult.OK)
                {
                    // Unlike FixGame, this path does not clear the mark separately. The mark lives
                    // in Game/config, so deleting Game removes it as well.
                    string gameDir = Path.Combine(Path.GetDirectoryName(currentDir.TrimEnd(Path.DirectorySeparatorChar)), "Game");
                    string backupDir = Path.Combine(Path.GetDirectoryName(currentDir.TrimEnd(Path.DirectorySeparatorChar)), "Game_next");
                    
                    try
                    {
                        if (Directory.Exists(gameDir))
                        {
                            Directory.Delete(gameDir, true);
                        }
                        if (Directory.Exists(backupDir))
                        {
                            Directory.Delete(backupDir, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, LocalizationManager.GetString("Error"));
                        StartButton.Visibility = Visibility.Visible;
                        return;
                    }
                    // A fresh flow downloads and rebuilds the game, and then calls StartGame
                    // again.
                    StartUpdateFlow();
                }
                else
                {
                    // On cancel the user gets the start button back without any files being
                    // touched.
                    StartButton.Visibility = Visibility.Visible;
                }
                return;
            }

            try
            {
                LogToServer("Launcher_StartGame");

                // 生成 Unix 时间戳 (秒)
                long unixTimestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

                // 格式: "<时间戳>|LZ"
                string combinedStr = $"{unixTimestamp}|LZ";
                // The token is the UTF-8 bytes of "<unix seconds>|LZ" in Base64, passed as the
                // --from-launcher argument.
                byte[] bytes = Encoding.UTF8.GetBytes(combinedStr);
                string token = Convert.ToBase64String(bytes);
                // UseShellExecute must be false for the EnvironmentVariables entry set below to
                // reach the child process.
                ProcessStartInfo gameStart = new ProcessStartInfo
                {
                    FileName = gameExePath,
                    Arguments = $"--from-launcher={token}",
                    WorkingDirectory = gameDirPath,
                    UseShellExecute = false
                };

                // 兼容性设置 (__COMPAT_LAYER)
                try
                {
                    // Any compatibility layers already in the launcher's environment are kept, and
                    // the new flag is appended after a space.
                    string existingLayer = Environment.GetEnvironmentVariable("__COMPAT_LAYER") ?? "";
                    string newLayer = "DISABLEDXMAXIMIZEDWINDOWEDMODE";  
                    
                    // 如果已有其他兼容模式，合并它们
                    if (!string.IsNullOrEmpty(existingLayer))
                    {
                        newLayer = existingLayer + " " + newLayer;
                    }
                    
                    // The variable is set only on the start info, so the launcher's own
                    // environment stays unchanged.
                    gameStart.EnvironmentVariables["__COMPAT_LAYER"] = newLayer;
                }
                catch (Exception ex)
                {
                    Log($"Failed to set __COMPAT_LAYER: {ex.Message}");
                }

                // 设置 DPI 感知为 UNAWARE
                IntPtr oldContext = SafeSetThreadDpiAwarenessContext(DPI_AWARENESS_CONTEXT_UNAWARE);

                // The DPI context was switched just before these start attempts and is restored in
                // the finally block, whichever path is taken.
                Process gameProcess;
                try
                {
                    // Process.Start can return null when no new process is created, so null leads
                    // to a shell-execute retry.
                    gameProcess = Process.Start(gameStart);
                    
                    if (gameProcess == null)
                    {
                        // 备用方案：使用 ShellExecute 方式启动
                        Log("Process.Start returned null with UseShellExecute=false, retrying with UseShellExecute=true");
                        // The retry builds a fresh ProcessStartInfo that keeps only the path,
                        // arguments and working directory. The __COMPAT_LAYER entry is not carried
                        // over.
                        gameStart = new ProcessStartInfo(gameExePath, gameStart.Arguments) { WorkingDirectory = gameDirPath, UseShellExecute = true };
                        gameProcess = Process.Start(gameStart);
                    }
                }
                catch (System.ComponentModel.Win32Exception w32ex)
                {
                    // Win32 错误，尝试备用方案
                    Log($"Win32Exception with UseShellExecute=false: {w32ex.NativeErrorCode}, retrying with UseShellExecute=true");
                    // Only Win32Exception triggers this retry. Other exceptions still pass through
                    // finally and reach the outer catch.
                    try
                    {
                        gameStart = new ProcessStartInfo(gameExePath, gameStart.Arguments) { WorkingDirectory = gameDirPath, UseShellExecute = true };
                        gameProcess = Process.Start(gameStart);
                    }
                    catch (Exception retryEx)
                    {
                        Log($"Retry with UseShellExecute=true also failed: {retryEx.Message}");
                        // Setting null here routes a double failure to the StartGameFail1 message
                        // below.
                        gameProcess = null;
                    }
                }
                finally
                {
                    // 无论如何都要恢复原来的 DPI 上下文
                    if (oldContext != IntPtr.Zero)
                    {
                        // The context is restored only when the earlier call returned a real
                        // previous context.
                        SafeSetThreadDpiAwarenessContext(oldContext);
                    }
                }

                // Null here means neither start attempt produced a process object.
                if (gameProcess == null)
                {
                    ProgressText = LocalizationManager.GetString("StartGameFail1");
                    StartButton.Visibility = Visibility.Visible;
                    return;
                }

                ProgressText = LocalizationManager.GetString("StartingGame");

                // 等待游戏进程启动并确认它在运行
                // 最多等待 60 秒，每 500 毫秒检查一次
                int maxWaitSeconds = 60;
                // The loop polls every 500 ms. Because a running process is accepted once
                // elapsedMs reaches 3000, the loop ends by the sixth poll (6 × 500 = 3000 ms)
                // unless the process exits or throws first.
                int checkIntervalMs = 500;
                int elapsedMs = 0;
                bool gameStartedSuccessfully = false;

                while (elapsedMs < maxWaitSeconds * 1000)
                {
                    await Task.Delay(checkIntervalMs);
                    // The delay comes before the first check, so the earliest check happens at 500
                    // ms.
                    elapsedMs += checkIntervalMs;

                    try
                    {
                        // 刷新进程状态
                        gameProcess.Refresh();
                        
                        // 检查进程是否还在运行
                        if (gameProcess.HasExited)
                        {
                            // 进程已退出，获取退出代码
                            int exitCode = gameProcess.ExitCode;
                            // ExitCode is read only after HasExited is true. Reading it earlier
                            // would throw.
                            Log($"Game process exited with code: {exitCode}");
                            ProgressText = LocalizationManager.GetString("StartGameFail2");
                            StartButton.Visibility = Visibility.Visible;
                            return;
                        }

                        // 检查窗口句柄是否已创建（表示游戏窗口已显示）
                        if (gameProcess.MainWindowHandle != IntPtr.Zero)
                        {
                            // A non-zero MainWindowHandle means the process has a main window,
                            // which counts as success right away.
                            gameStartedSuccessfully = true;
                            break;
                        }

                        // 如果超过 3 秒还没有窗口，但进程还在运行，也认为启动成功（某些游戏可能延迟显示窗口）
                        if (elapsedMs >= 3000)
                        {
                            // A process that is still alive after 3000 ms counts as started even
                            // without a window.
                            gameStartedSuccessfully = true;
                            break;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // 进程已退出或无法访问
                        break;
                    }
                }

                // Both success paths wait 500 ms and then shut the launcher down.
                if (gameStartedSuccessfully)
                {
                    Log("Game started successfully, closing launcher.");
                    await Task.Delay(500); // 短暂延迟确保游戏完全启动
                    Application.Current.Shutdown();
                }
                else
                {
                    // 检查进程是否还在运行
                    try
                    {
                        // This is reached after an InvalidOperationException broke the loop. A
                        // fresh check decides between closing and reporting failure.
                        gameProcess.Refresh();
                        if (!gameProcess.HasExited)
                        {
                            // 进程还在运行，可能只是启动慢，关闭启动器
                            Log("Game process still running after timeout, assuming success.");
                            await Task.Delay(500);
                            Application.Current.Shutdown();
                        }
                        else
                        {
                            ProgressText = LocalizationManager.GetString("StartGameFail3");
                            StartButton.Visibility = Visibility.Visible;
                        }
                    }
                    catch
                    {
                        // If the process cannot be queried at all, the result is reported as a
                        // failure.
                        ProgressText = LocalizationManager.GetString("StartGameFail3");
                        StartButton.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes to the log. Only its
                // message is shown to the user.
                Log($"StartGame exception: {ex}");
                ProgressText = LocalizationManager.GetString("StartGameFailGeneric", ex.Message);
                StartButton.Visibility = Visibility.Visible;
            }
        }

        // 并行启动：检查游戏完整性（和平时一样，纯磁盘 I/O）
        private Task<ValidationResult> CheckGameIsAvailableParallelAsync()
        {
            // The check runs on the thread pool. It returns a ValidationResult whose ErrorKey is a
            // localization key, plus the first failing relative path when a file is missing or
            // altered.
            return Task.Run(() =>
            {
                string currentDir = AppDomain.CurrentDomain.BaseDirectory;
                string rootDir = Path.GetFullPath(Path.Combine(currentDir, "..", "Game"));

                string localGameDetail = GetLocalGameDetail();
                // A missing local manifest (null or empty) or a missing Game folder both give
                // CheckGameIsAvailableError1.
                if (string.IsNullOrEmpty(localGameDetail) || !Directory.Exists(rootDir))
                {
                    return new ValidationResult { IsSuccess = false, ErrorKey = "CheckGameIsAvailableError1" };
                }

                JsonData data;
                try
                {
                    // Unparsable manifest text gives CheckGameIsAvailableError2 before any file is
                    // touched.
                    data = JsonMapper.ToObject(localGameDetail);
                }
                catch (Exception)
                {
                    return new ValidationResult { IsSuccess = false, ErrorKey = "CheckGameIsAvailableError2" };
                }

                string firstErrorKey = null;
                string failedFileRelativePath = null;
                // Worker threads share the first-error fields, so writes to them go through this
                // lock.
                object errorLock = new object();

                try
                {
                    // Each element is expected to be a [path, md5, ...] array. Files are hashed
                    // concurrently, and state.Stop halts new iterations after the first failure.
                    Parallel.ForEach(data.Cast<JsonData>(), (fileData, state) =>
                    {
                        // Iterations that were scheduled before Stop skip their work here.
                        // Iterations already hashing a file still finish.
                        if (state.IsStopped) return;

                        string relativePath = (string)fileData[0];
                        string expectedMd5 = (string)fileData[1];

                        // Entries under config/ are skipped, because that folder holds files this
                        // class rewrites, such as game_<ver>.json and verified.mark. The prefix
                        // test is case-sensitive and matches only forward slashes.
                        if (relativePath.StartsWith("config/")) return;

                        string fullPath = Path.Combine(rootDir, relativePath);

                        if (!File.Exists(fullPath))
                        {
                            lock (errorLock)
                            {
                                // Only the first failure is recorded. Later failures from threads
                                // that were already running are ignored.
                                if (firstErrorKey == null)
                                {
                                    firstErrorKey = "CheckGameIsAvailableError3";
                                    failedFileRelativePath = relativePath;
                                    Log("文件缺失: " + relativePath);
                                }
                            }
                            state.Stop();
                            return;
                        }

                        string actualMd5 = CalculateMD5(fullPath);
                        // CalculateMD5 returns lowercase hex, so the case-insensitive compare also
                        // accepts uppercase hashes in the manifest.
                        if (!string.Equals(actualMd5, expectedMd5, StringComparison.OrdinalIgnoreCase))
                        {
                            lock (errorLock)
                            {
                                if (firstErrorKey == null)
                                {
                                    firstErrorKey = "CheckGameIsAvailableError4";
                                    failedFileRelativePath = relativePath;
                                    Log("文件校验失败 (MD5不匹配): " + relativePath);
                                }
                            }
                            state.Stop();
                        }
                    });

                    if (firstErrorKey != null)
                    {
                        return new ValidationResult
                        {
                            IsSuccess = false,
                            ErrorKey = firstErrorKey,
                            FailedFile = failedFileRelativePath
                        };
                    }
                    return new ValidationResult { IsSuccess = true };
                }
                catch (Exception ex)
                {
                    // Exceptions thrown inside the loop body reach this catch wrapped by
                    // Parallel.ForEach, and their message becomes the ValidationError argument.
                    return new ValidationResult { IsSuccess = false, ErrorKey = "ValidationError", ErrorArgs = new object[] { ex.Message } };
                }
            });
        }

        private async Task CheckLauncherVersionAsync()
        {
            // The GM flag from settings is sent as the gm query value on every version request.
            int gmFlag = SettingsManager.GetGMFlag();
            ProgressText = LocalizationManager.GetString("CheckLauncherVer");

            // This is a fire-and-forget analytics post, as with every LogToServer call.
            LogToServer("Launcher_CheckLauncher");

            string LA_url = $"https://updates.example/gameservice/getversion.php?packageName=com.example.game.windows&type=launcher&gm={gmFlag}";
            Log($"[Launcher] - [LA_url] {LA_url}");

            try
            {
                string result = await HttpRequest.FetchUrlAsync(LA_url);
                // The reply body must be a plain integer. Anything else throws FormatException,
                // which is reported below while the flow goes on to the game check.
                int remoteLauncherVer = int.Parse(result);
                // The version is stored before the comparison, so DownloadGameRes and
                // ReSaveLauncherConfig can use it in the detail step.
                this.RemoteLauncherVer = remoteLauncherVer;

                // The detail step runs only when the remote version is strictly greater. An equal
                // or lower remote version leaves the launcher as it is.
                if (remoteLauncherVer > VersionHelper.GetLocalVersion(GameType.Launcher))
                {
                    LogToServer("Launcher_ToDownloadLauncher");
                    await CheckLauncherVersionDetailAsync();
                }
            }
            catch (Exception ex)
            {
                ShowMessage("CheckLauncherVerFail", ex.Message);
            }
        }

        private async Task CheckLauncherVersionDetailAsync()
        {
            // The detail step makes launcher_backup hold a complete new launcher: changed files
            // are downloaded there and unchanged files are copied there from the running launcher.
            ProgressText = LocalizationManager.GetString("NewLauncherVer");
            int gmFlag = SettingsManager.GetGMFlag();
            string LA_url_detail = $"https://updates.example/gameservice/getversiondetail.php?packageName=com.example.game.windows&type=launcher&gm={gmFlag}";

            try
            {
                this.remoteLauncherResDetail = await HttpRequest.FetchUrlAsync(LA_url_detail);
                // The detail text is kept in remoteLauncherResDetail so that ReSaveLauncherConfig
                // can write it out unchanged later.
                JsonData remoteData = JsonMapper.ToObject(remoteLauncherResDetail);
                
                List<DownloadInfo> unDownloadInfos = new List<DownloadInfo>();
                // The ref list is filled with manifest entries whose local MD5 already matches.
                // The returned list holds the entries that must be downloaded.
                List<DownloadInfo> downloadInfos = GetNeedDownloadInfos_Launcher(remoteData, ref unDownloadInfos);

                if (downloadInfos.Any())
                {
                    LogToServer("Launcher_DownloadLauncherOK");
                    // The TaskCompletionSource turns DownloadGameRes's callbacks into something
                    // that can be awaited. A false result returns before any file is moved.
                    var tcs = new TaskCompletionSource<bool>();
                    DownloadGameRes(downloadInfos, GameType.Launcher, () =>
                    {
                        tcs.SetResult(true);
                    }, () => tcs.SetResult(false));
                    if (!await tcs.Task) return;
                }

                // 文件操作
                string launcherDir = AppDomain.CurrentDomain.BaseDirectory;
                // baseGameDir is the parent of the launcher folder, where the updater executable
                // is started from.
                string baseGameDir = Path.GetDirectoryName(launcherDir.TrimEnd(Path.DirectorySeparatorChar));
                string backupDir = Path.Combine(launcherDir, "launcher_backup");

                // If the updater executable itself was downloaded, it is moved out of
                // launcher_backup into the parent folder, replacing the old copy, because
                // StartUpdateProcess runs it from there.
                if (downloadInfos.Any(d => d.filename.EndsWith("Last Z.exe")))
                {
                    string backupExePath = Path.Combine(backupDir, "Last Z.exe");
                    string destExePath = Path.Combine(baseGameDir, "Last Z.exe");
                    if (File.Exists(backupExePath))
                    {
                        // File.Delete does not throw when the target is missing, so a first-time
                        // install still gets the file moved in.
                        File.Delete(destExePath);
                        File.Move(backupExePath, destExePath);
                    }
                }

                // Unchanged files are copied into launcher_backup, so that folder ends up with
                // every manifest file and not only the changed ones.
                foreach (var info in unDownloadInfos)
                {
                    string sourceFile = Path.Combine(launcherDir, info.filename);
                    string destFile = Path.Combine(backupDir, info.filename);

                    if (File.Exists(sourceFile))
                    {
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(destFile));
                            File.Copy(sourceFile, destFile, true);
                        }
                        catch (Exception ex)
                        {
                            // The copy error is wrapped with a localized message naming the file.
                            // The outer catch reports it as GetLauncherDetailFail, and
                            // StartUpdateProcess is then skipped.
                            throw new Exception(LocalizationManager.GetString("CannotChangeFile", info.filename), ex);
                        }
                    }
                }

                // The new manifest must be written into launcher_backup/config before
                // StartUpdateProcess moves that folder, so it travels with the update files. This
                // call also records the new launcher version.
                ReSaveLauncherConfig();
                // StartUpdateProcess is called without await. It handles its own errors and shuts
                // the application down on success.
                StartUpdateProcess();
            }
            catch (Exception ex)
            {
                ShowMessage("GetLauncherDetailFail", ex.Message);
            }
        }
        
        
        private async Task CheckGameVersionAsync()
        {
            // This method mirrors the launcher check but uses type=game. A failure here also
            // brings back the start button.
            ProgressText = LocalizationManager.GetString("CheckGameVer");
            int gmFlag = SettingsManager.GetGMFlag();
            string GA_url = $"https://updates.example/gameservice/getversion.php?packageName=com.example.game.windows&type=game&gm={gmFlag}";
            Log($"[Launcher] - [Game_url] {GA_url}");

            LogToServer("Launcher_CheckGameStart");
            
            try
            {
                string result = await HttpRequest.FetchUrlAsync(GA_url);
                // A non-integer reply throws here and is reported by the catch below.
                int remoteGameVer = int.Parse(result);
                this.RemoteGameVer = remoteGameVer;

                // The game detail step, with its download and rebuild, runs only when the remote
                // game version is strictly greater than the local one.
                if (remoteGameVer > VersionHelper.GetLocalVersion(GameType.Game))
                {
                    LogToServer("Launcher_ToDownloadGame");
                    await CheckGameVersionDetailAsync();
                }
            }
            catch (Exception ex)
            {
                ShowMessage("CheckGameVerFail", ex.Message);
                StartButton.Visibility = Visibility.Visible;
            }
        }
        
        
        private async Task CheckGameVersionDetailAsync()
        {
            ProgressText = LocalizationManager.GetString("FindGameVer");
            int gmFlag = SettingsManager.GetGMFlag();
            string versionDetailUrl = $"https://updates.example/gameservice/getversiondetail.php?packageName=com.example.game.windows&type=game&gm={gmFlag}";

            try
            {
                // The raw text is kept in remoteGameResDetail for ReSaveGameConfig, which writes
                // it as the new local manifest.
                this.remoteGameResDetail = await HttpRequest.FetchUrlAsync(versionDetailUrl);
                JsonData remoteManifest = JsonMapper.ToObject(remoteGameResDetail);

                string launcherDir = AppDomain.CurrentDomain.BaseDirectory;
                string gameDir = Path.Combine(Path.GetDirectoryName(launcherDir.TrimEnd(Path.DirectorySeparatorChar)), "Game");
                string gameBackupDir = Path.Combine(launcherDir, "game_backup");
                // Every manifest path is checked against both Game and game_backup before any
                // download. One path that resolves outside either folder throws
                // InvalidDataException and aborts the whole update.
                foreach (JsonData item in remoteManifest)
                {
                    string relativePath = (string)item[0];
                    EnsureInsideFolder(gameDir, relativePath);
                    EnsureInsideFolder(gameBackupDir, relativePath);
                }

                // Local and remote manifests are diffed by path and MD5. The local manifest is
                // null when Game/config has no game_<ver>.json for the stored version.
                UpdateActions actions = CompareVersions(remoteManifest, GetLocalGameDetail());

                List<DownloadInfo> initialDownloadList = actions.FilesToDownload;
                // Files whose copy in game_backup already matches the remote MD5 are dropped from
                // the download list. The actions object still lists them, so the apply step copies
                // them from the backup.
                List<DownloadInfo> finalDownloadList = ValidateBackupFiles(initialDownloadList, remoteManifest);
                // The Progress object is created here on the UI thread, so its callback runs on
                // the UI thread even when Report is called from Task.Run. The bar width is the
                // container width times the fraction, for example 400 px × 0.45 = 180 px.
                var progress = new Progress<FileOperationProgress>(p =>
                {
                    ProgressBarForeground.Width = ProgressBarContainer.ActualWidth * p.Percentage;
                    ProgressText = p.Message;
                });

                if (finalDownloadList.Any())
                {
                    var tcs = new TaskCompletionSource<bool>();
                    // This async lambda is passed as an Action, so it runs as async void. tcs is
                    // completed only after the apply step finishes, and an exception thrown before
                    // SetResult would leave the await below waiting.
                    DownloadGameRes(finalDownloadList, GameType.Game, async () =>
                    {
                        Log($"下载完毕开始整合文件");
                        await ApplyGameUpdate_SafeIncremental(actions, remoteManifest, progress);
                        tcs.SetResult(true);
                    }, () => tcs.SetResult(false));
                    // The boolean result is not examined. A failed download simply ends this
                    // method after DownloadGameRes has shown its message.
                    await tcs.Task;
                }
                else
                {
                    // This case covers two situations: every changed file was already valid in
                    // game_backup, or files only need removing. Removal happens because the
                    // rebuilt folder receives only files listed in the remote manifest.
                    if (actions.FilesToDownload.Any() || actions.FilesToDelete.Any())
                    {
                        ProgressText = LocalizationManager.GetString("AllReady");
                        await Task.Delay(500);
                        await ApplyGameUpdate_SafeIncremental(actions, remoteManifest, progress);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage("GetGameDetailFail", ex.Message);
                StartButton.Visibility = Visibility.Visible;
            }
        }
        
        /// <summary>
        /// The result lists manifest files that are missing locally or have a different MD5, plus
        /// local files absent from the remote manifest. For example, local {a: X, c: Z} and remote
        /// {a: Y, b: W} give downloads a and b, and deletion c.
        /// </summary>
        private UpdateActions CompareVersions(JsonData remoteManifest, string localManifestContent)
        {
            UpdateActions actions = new UpdateActions();

            // 将远程数据转换为更易于查询的格式 (字典)
            var remoteFiles = remoteManifest.Cast<JsonData>()
                .Select(d => new { FilePath = ((string)d[0]), Md5 = (string)d[1], Size = long.Parse(d[2].ToString()) })
                .ToDictionary(item => item.FilePath.Replace('\\', '/'), item => new { item.Md5, item.Size });

            // 将本地数据转换为字典
            var localFiles = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(localManifestContent))
            {
                try
                {
                    var localManifest = JsonMapper.ToObject(localManifestContent);
                    foreach (JsonData item in localManifest)
                    {
                        // A later duplicate path in the local manifest overwrites an earlier one,
                        // without throwing.
                        localFiles[((string)item[0]).Replace('\\', '/')] = (string)item[1];
                    }
                }
                catch { /* 如果本地清单损坏，则视为空 */ }
            }

            // 比较：查找需要下载或更新的文件
            foreach (var remoteFile in remoteFiles)
            {
                // MD5 strings are compared exactly here, so a case difference between manifests
                // counts as a change.
                if (!localFiles.TryGetValue(remoteFile.Key, out string localMd5) || localMd5 != remoteFile.Value.Md5)
                {
                    actions.FilesToDownload.Add(new DownloadInfo
                    {
                        filename = remoteFile.Key,
                        md5 = remoteFile.Value.Md5,
                        size = remoteFile.Value.Size
                    });
                }
            }

            // 比较：查找需要删除的文件
            foreach (var localFile in localFiles)
            {
                if (!remoteFiles.ContainsKey(localFile.Key))
                {
                    actions.FilesToDelete.Add(localFile.Key);
                }
            }

            return actions;
        }

        /// <summary>
        /// 验证备份文件夹中是否已存在有效文件，如果存在且MD5匹配，则将其从下载列表中移除。
        /// </summary>
        /// <param name="initialDownloadList">初步计算出的需要下载的文件列表。</param>
        /// <param name="remoteManifest">包含真实MD5的远程清单。</param>
        /// <returns>一个经过筛选、确实需要重新下载的文件列表。</returns>
        private List<DownloadInfo> ValidateBackupFiles(List<DownloadInfo> initialDownloadList, JsonData remoteManifest)
        {
            // Backups live under the launcher folder, in game_backup. This is the same folder
            // DownloadGameRes writes game files to.
            string backupDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game_backup");

            // 构建真实的MD5查询表
            var trueMd5Lookup = new Dictionary<string, string>();
            foreach (JsonData item in remoteManifest)
            {
                trueMd5Lookup[((string)item[0]).Replace('\\', '/')] = (string)item[1];
            }

            var finalDownloadList = new List<DownloadInfo>();

            // 遍历需要下载的列表，进行检查
            foreach (var fileToDownload in initialDownloadList)
            {
                string backupPath = Path.Combine(backupDir, fileToDownload.filename);

                if (File.Exists(backupPath))
                {
                    try
                    {
                        // 从远程清单中获取这个文件的真实MD5
                        string trueMd5 = trueMd5Lookup[fileToDownload.filename.Replace('\\', '/')];
                        string actualMd5 = CalculateMD5(backupPath);

                        if (string.Equals(trueMd5, actualMd5, StringComparison.OrdinalIgnoreCase))
                        {
                            // 备份文件是好的! 重定向: 不添加到 finalDownloadList
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finalDownloadList.Add(fileToDownload);
            }

            // For example, 10 files in and 7 out means 3 valid backups were reused, and that count
            // is shown in the status line.
            int skippedCount = initialDownloadList.Count - finalDownloadList.Count;
            if (skippedCount > 0)
            {
                ProgressText = LocalizationManager.GetString("VerifiedFiles", skippedCount);
            }

            return finalDownloadList;
        }

        /// <summary>
        /// 【安全的增量更新方案】
        /// 整合流程: 复制未变文件 -> 应用本地备份 -> 最终替换目录。
        /// </summary>
        private async Task ApplyGameUpdate_SafeIncremental(UpdateActions actions, JsonData remoteManifest, IProgress<FileOperationProgress> progress)
        {
            // The new folder is built in Game_next from game_backup plus unchanged files from
            // Game. Game is then renamed to Game_old_xxxxxxxx and Game_next takes its place, so
            // the old Game folder stays intact until that swap.
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            string rootDir = Path.GetDirectoryName(currentDir.TrimEnd(Path.DirectorySeparatorChar));
            string gameDir = Path.Combine(rootDir, "Game");
            string backupDir = Path.Combine(currentDir, "game_backup");
            string nextVersionDir = Path.Combine(rootDir, "Game_next");

            try
            {
                await Task.Run(() =>
                {
                    progress.Report(new FileOperationProgress { Percentage = 0, Message = LocalizationManager.GetString("PreparingUpdate") });

                    Log($"开始创建Game_next文件夹");
                    // A Game_next left over from an earlier failed run is removed first, so stale
                    // files cannot leak into the new version.
                    if (Directory.Exists(nextVersionDir)) Directory.Delete(nextVersionDir, true);
                    Directory.CreateDirectory(nextVersionDir);
                    Log($"开始创建Game_next文件夹 - 创建成功");

                    // 确定哪些未变的文件需要保留
                    List<string> filesToKeep = new List<string>();
                    // The full pre-validation download list is used, so files whose backup was
                    // reused are copied from game_backup like fresh downloads.
                    var newFilePaths = new HashSet<string>(actions.FilesToDownload.Select(f => f.filename.Replace('\\', '/')));
                    if (Directory.Exists(gameDir))
                    {
                        foreach (JsonData remoteFileInfo in remoteManifest)
                        {
                            string remotePath = ((string)remoteFileInfo[0]).Replace('\\', '/');
                            // A file is carried over from Game only when it is listed in the
                            // remote manifest, is not being replaced and exists on disk. Local
                            // files outside the manifest are dropped.
                            if (!newFilePaths.Contains(remotePath) && File.Exists(Path.Combine(gameDir, remotePath)))
                            {
                                filesToKeep.Add(remotePath);
                            }
                        }
                    }

                    Log($"整合资源 filesToKeep {filesToKeep.Count}");

                    // The total includes files that may turn out to be missing from the backup.
                    // Those are skipped without being counted, so the progress may never reach its
                    // 0.9 ceiling.
                    int totalFilesToMove = actions.FilesToDownload.Count + filesToKeep.Count;
                    int movedCount = 0;

                    // 应用新下载的文件
                    progress.Report(new FileOperationProgress { Percentage = 0, Message = LocalizationManager.GetString("IntegratingNewFiles") });
                    foreach (var fileInfo in actions.FilesToDownload)
                    {
                        string sourcePath = Path.Combine(backupDir, fileInfo.filename);
                        // A download entry with no file in game_backup is silently left out of
                        // Game_next.
                        if (File.Exists(sourcePath))
                        {
                            string destPath = Path.Combine(nextVersionDir, fileInfo.filename);
                            Directory.CreateDirectory(Path.GetDirectoryName(destPath));

                            // 使用 File.Copy 复制，以保留备份文件用于断点续传
                            File.Copy(sourcePath, destPath, true);
                            
                            movedCount++;
                            // Copy progress is scaled into 0–0.9, leaving the rest for the swap
                            // and cleanup. For example, 45 of 100 files gives 0.405.
                            double percentage = totalFilesToMove > 0 ? (double)movedCount / totalFilesToMove * 0.9 : 0;
                            progress.Report(new FileOperationProgress
                            {
                                Percentage = percentage,
                                Message = LocalizationManager.GetString("IntegratingFileProgress", movedCount, totalFilesToMove)
                            });
                        }
                    }

                    Log($"整合资源 downloadInfo {actions.FilesToDownload.Count}");

                    // 应用未变的旧文件
                    foreach (string relativePath in filesToKeep)
                    {
                        string sourcePath = Path.Combine(gameDir, relativePath);
                        string destPath = Path.Combine(nextVersionDir, relativePath);
                        Directory.CreateDirectory(Path.GetDirectoryName(destPath));
                        // Files are copied, not moved, so the old Game folder stays complete for a
                        // rollback.
                        File.Copy(sourcePath, destPath, true);

                        movedCount++;
                        double percentage = totalFilesToMove > 0 ? (double)movedCount / totalFilesToMove * 0.9 : 0;
                        progress.Report(new FileOperationProgress
                        {
                            Percentage = percentage,
                            Message = LocalizationManager.GetString("IntegratingFileProgress", movedCount, totalFilesToMove)
                        });
                    }

                    // 顺序执行文件移动
                    progress.Report(new FileOperationProgress { Percentage = 0.95, Message = LocalizationManager.GetString("ApplyingUpdate") });
                    // A random 8-hex-digit suffix keeps this name from colliding with an old
                    // folder left behind by a failed cleanup.
                    string oldGameDir = Path.Combine(rootDir, "Game_old_" + Guid.NewGuid().ToString("N").Substring(0, 8));

                    Log($"整合完成 - 1");
                    if (Directory.Exists(gameDir))
                    {
                        try
                        {
                            // If this rename fails, Game is untouched, and the outer catch deletes
                            // the unfinished Game_next.
                            Directory.Move(gameDir, oldGameDir);
                        }
                        catch (Exception ex)
                        {
                            throw new IOException(LocalizationManager.GetString("BackupGameDirFail", gameDir), ex);
                        }
                    }

                    // 移动最终的目录 (Game_next -> Game)
                    try
                    {
                        Log($"整合完成 - 2");
                        // After the swap, Game holds exactly the rebuilt set of files.
                        Directory.Move(nextVersionDir, gameDir);
                    }
                    catch (Exception)
                    {
                        // 如果这一步失败，尝试回滚 (将旧版本移回来)
                        if (Directory.Exists(oldGameDir) && !Directory.Exists(gameDir))
                        {
                            try
                            {
                                Directory.Move(oldGameDir, gameDir);
                                Log("[Rollback] 成功将 'Game_old' 目录恢复为 'Game' 目录。");
                            }
                            catch (Exception rollbackEx)
                            {
                                // 如果回滚失败，这是一个非常严重的错误，需要记录并通知
                                Log($"[FATAL] 关键回滚失败！无法将 '{oldGameDir}' 恢复为 '{gameDir}': {rollbackEx.Message}");
                                // A failed rollback leaves the game under the Game_old_ name, and
                                // this IOException reports that to the user.
                                throw new IOException(LocalizationManager.GetString("FatalRollbackFail"), rollbackEx);
                            }
                        }
                        // 抛出固定标识的异常，让最外层的 catch 知道主流程已失败
                        throw new Exception("Move_Game_Next_Error");
                    }

                    Log($"整合完成 - 3");

                    progress.Report(new FileOperationProgress { Percentage = 1, Message = LocalizationManager.GetString("CleaningUp") });
                    // This runs after the swap, so the new manifest, version and verified.mark are
                    // written into the new Game/config.
                    ReSaveGameConfig();

                    // 非关键性清理: 如果清理失败，更新已经成功了，所以不应该让整个过程失败。
                    try
                    {
                        // 在游戏启动前，清理旧版本，释放空间
                        if (Directory.Exists(oldGameDir)) Directory.Delete(oldGameDir, true);
                        // 增量更新成功后，game_backup目录是对应的，也应该清理掉
                        if (Directory.Exists(backupDir)) Directory.Delete(backupDir, true);
                    }
                    catch (Exception cleanupEx)
                    {
                        // 记录清理失败的日志，但不中断流程
                        Log($"非关键性清理失败: {cleanupEx.Message}");
                    }
                });

                // This is reported after the background work completes, so the bar reads complete
                // only on success.
                progress.Report(new FileOperationProgress { Percentage = 1, Message = LocalizationManager.GetString("GameUpdateComplete") });
            }
            catch (Exception ex)
            {
                // 如果整个过程中任何一步失败，catch块会清理掉未完成的nextVersionDir
                // 确保如果是 Move_Game_Next_Error，不清理（因为可能移动已经发生）
                ShowMessage("ApplyUpdateFail", ex.Message);
                // For any other failure the unfinished staging folder is removed, and deletion
                // errors are ignored.
                if (ex.Message != "Move_Game_Next_Error" && Directory.Exists(nextVersionDir))
                {
                    try { Directory.Delete(nextVersionDir, true); } catch { }
                }
                StartButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 获取 'path' 相对于 'relativeTo' 的路径。
        /// </summary>
        private string GetRelativePath(string relativeTo, string path)
        {
            // Without a trailing separator, Uri would treat the last folder as a file and the
            // result would be off by one level. For example, "C:\A" with "C:\A\b\c.txt" gives
            // "b/c.txt".
            if (!relativeTo.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                relativeTo += Path.DirectorySeparatorChar;
            }
            Uri fromUri = new Uri(relativeTo);
            Uri toUri = new Uri(path);
            // MakeRelativeUri escapes characters such as spaces and uses forward slashes.
            // UnescapeDataString restores the characters but keeps the forward slashes.
            return Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
        }

        private static void EnsureInsideFolder(string baseDir, string relativePath)
        {
            // The root gets exactly one trailing separator, so a sibling such as "C:\Game2" does
            // not pass as inside "C:\Game".
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A rooted relativePath makes Path.Combine return it unchanged, and the prefix check
            // then rejects it when it lies elsewhere. "..\x.dll" resolves outside the base folder
            // and also throws.
            string fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException(relativePath);
            }
        }

        private string CalculateMD5(string filePath)
        {
            // The result is the 32-character lowercase hex MD5 of the whole file, read as a
            // stream. A missing or locked file throws to the caller.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    var hash = md5.ComputeHash(stream);
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                    {
                        sb.Append(hash[i].ToString("x2"));
                    }
                    return sb.ToString();
                }
            }
        }

        public async Task StartUpdateProcess()
        {
            try
            {
                string launcherDir = AppDomain.CurrentDomain.BaseDirectory;
                string updateFilesDir = Path.Combine(launcherDir, "launcher_backup");
                // The update files must already sit in launcher_backup under the launcher folder,
                // where CheckLauncherVersionDetailAsync assembled them.
                if (!Directory.Exists(updateFilesDir))
                {
                    ShowMessage("ErrorUpdateFilesNotFound", updateFilesDir);
                    return;
                }

                string baseGameDir = Path.GetFullPath(Path.Combine(launcherDir, ".."));

                string destinationPath = Path.Combine(baseGameDir, "launcher_backup");
                if (Directory.Exists(destinationPath))
                {
                    // Directory.Move fails when the destination exists, so any older
                    // launcher_backup in the parent folder is removed first.
                    Directory.Delete(destinationPath, true);
                }

                Console.WriteLine("正在移动更新文件到: " + destinationPath);
                // Directory.Move works only within one volume. The source and destination here are
                // parent and child folders, so they share a volume.
                Directory.Move(updateFilesDir, destinationPath);

                string updateExePath = Path.Combine(baseGameDir, "Last Z.exe");
                if (!File.Exists(updateExePath))
                {
                    ShowMessage("ErrorUpdaterNotFound", updateExePath);
                    return;
                }

                // The updater is started from the parent folder with no arguments, and the
                // launcher exits right away.
                Process.Start(new ProcessStartInfo(updateExePath));
                Log("关闭launcher");
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                ShowMessage("FatalErrorStartingUpdate", ex.Message);
            }
        }
        
        /// <summary>
        /// ErrorKey is a localization key, ErrorArgs are its format arguments, and FailedFile is
        /// the manifest-relative path of the first missing or mismatched file.
        /// </summary>
        public class ValidationResult
        {
            public bool IsSuccess { get; set; }
            public string ErrorKey { get; set; }
            public object[] ErrorArgs { get; set; }
            public string FailedFile { get; set; }
        }

        private void ShowMessage(string key, params object[] args)
        {
            // The message is formatted from the localization key and both shown in the status line
            // and logged.
            string message = LocalizationManager.GetString(key, args);
            ProgressText = message;
            Log(message);
        }
        
        public void DownloadGameRes(List<DownloadInfo> downloadInfos,GameType _type , Action onCompleteCallback, Action onFailCallback = null)
        {
            // Game files download into game_backup and launcher files into launcher_backup, both
            // under the launcher folder.
            string backupPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _type == GameType.Game ? "game_backup" : "launcher_backup");

            // At most 4 files download at once, and each is retried up to 10 times. Progress
            // callbacks are marshalled through this window's Dispatcher.
            var downloader = new MultiThreadDownloader(this.Dispatcher, maxConcurrent: 4, retryCount: 10, backupPath: backupPath);
            
            // The CDN folder comes from RemoteGameVer or RemoteLauncherVer, so the matching
            // version check must have set it first. With 0, the URL would name a version-0 folder.
            downloader.CdnBaseUrl = _type == GameType.Game ? $"https://cdn.example/hotupdate/com.example.game.windows/Game_{RemoteGameVer}/" : $"https://cdn.example/hotupdate/com.example.game.windows/Launcher_{RemoteLauncherVer}/launcher/";

            // The total comes from the manifest sizes and is what the percentage is measured
            // against.
            long totalBytes = downloadInfos.Sum(d => d.size);
            string tipsKey = _type == GameType.Game ? "GameDownloading" : "LauncherDownloading";
            downloader.DownloadFiles(
                downloadInfos.Select(d => d.filename).ToList(),
                totalBytes,
                (downloaded, total) => { 
                    // A total of zero or less shows 0%. Otherwise, for example, 50 MB of 200 MB
                    // gives 0.25.
                    double percent = total <= 0 ? 0 : (double)downloaded / total;
                    // The null checks cover callbacks that arrive before the named progress
                    // elements exist.
                    if ((ProgressBarContainer != null) && (ProgressBarForeground != null))
                    {
                        ProgressBarForeground.Width = ProgressBarContainer.ActualWidth * percent;
                        ProgressText = LocalizationManager.GetString("DownloadProgress", LocalizationManager.GetString(tipsKey), percent, FormatFileSize(downloaded),FormatFileSize(total));
                    }
                },
                (allSuccess, failedFiles) =>
                {
                    // Only a fully successful batch calls onCompleteCallback. Any failed file
                    // reports the failure count and calls onFailCallback if one was given.
                    if (allSuccess) onCompleteCallback?.Invoke();
                    else { ShowMessage("DownloadFail", failedFiles.Count); onFailCallback?.Invoke(); }
                },
                (fileName, success, error, savedPath) =>
                {
                });
        }
        


        /// <summary>
        /// Each remote path is checked against both the launcher folder and launcher_backup before
        /// use. Unlike the game comparison, paths here are not slash-normalized.
        /// </summary>
        private List<DownloadInfo> GetNeedDownloadInfos_Launcher(JsonData remoteData, ref List<DownloadInfo> unDownloadInfos)
        {
            var needDownloadList = new List<DownloadInfo>();
            string localContent = GetLocalLauncherDetail();
            var remoteFiles = new Dictionary<string, Tuple<string, long>>();
            string launcherDir = AppDomain.CurrentDomain.BaseDirectory;
            string launcherBackupDir = Path.Combine(launcherDir, "launcher_backup");
            foreach (JsonData item in remoteData)
            {
                string relativePath = (string)item[0];
                EnsureInsideFolder(launcherDir, relativePath);
                EnsureInsideFolder(launcherBackupDir, relativePath);
                remoteFiles[relativePath] = new Tuple<string, long>((string)item[1], long.Parse(item[2].ToString()));
            }
            // With no local manifest every remote file is downloaded, and unDownloadInfos stays
            // empty.
            if (string.IsNullOrEmpty(localContent))
            {
                foreach (var kvp in remoteFiles) needDownloadList.Add(new DownloadInfo { filename = kvp.Key, md5 = kvp.Value.Item1, size = kvp.Value.Item2 });
                return needDownloadList;
            }
            var localFiles = new Dictionary<string, string>();
            // This parse has no try block, so a corrupt local launcher manifest throws to
            // CheckLauncherVersionDetailAsync and stops the launcher update.
            var localManifest = JsonMapper.ToObject(localContent);
            foreach (JsonData item in localManifest)
            {
                localFiles[(string)item[0]] = (string)item[1];
            }
            foreach (var kvp in remoteFiles)
            {
                // A file counts as unchanged only when its path exists locally with an identical
                // MD5 string. Such files go into the ref list to be copied.
                if (!localFiles.TryGetValue(kvp.Key, out string localMd5) || localMd5 != kvp.Value.Item1)
                    needDownloadList.Add(new DownloadInfo { filename = kvp.Key, md5 = kvp.Value.Item1, size = kvp.Value.Item2 });
                else
                    unDownloadInfos.Add(new DownloadInfo { filename = kvp.Key, md5 = kvp.Value.Item1, size = kvp.Value.Item2 });
            }

            return needDownloadList;
        }

        private void ReSaveLauncherConfig()
        {
            string rootDir = AppDomain.CurrentDomain.BaseDirectory;
            // The manifest is written into the staging folder and not the live config, so it only
            // takes effect together with the staged launcher files.
            string configDir = Path.Combine(rootDir, "launcher_backup", "config"); // 写入备份目录
            // The name launcher_<version>.json matches what GetLocalLauncherDetail looks for once
            // this version is the local one.
            string newFilePath = Path.Combine(configDir, $"launcher_{RemoteLauncherVer}.json");
            Directory.CreateDirectory(configDir);
            File.WriteAllText(newFilePath, this.remoteLauncherResDetail);
            // The new launcher version is recorded here, before the updater has run.
            VersionHelper.SaveLocalVersion(GameType.Launcher, RemoteLauncherVer);
        }

        private string GetLocalLauncherDetail()
        {
            string rootDir = AppDomain.CurrentDomain.BaseDirectory;
            string configDir = Path.Combine(rootDir, "config");
            int localVer = VersionHelper.GetLocalVersion(GameType.Launcher);
            string localDetailFile = Path.Combine(configDir, $"launcher_{localVer}.json");
            // Returns "" when missing, whereas GetLocalGameDetail returns null. Both callers use
            // IsNullOrEmpty, so either value means "no manifest".
            return !File.Exists(localDetailFile) ? "" : File.ReadAllText(localDetailFile);
        }
        
        
        private string GetLocalGameDetail()
        {
            string rootDir = AppDomain.CurrentDomain.BaseDirectory;
            // The parent of the launcher folder is derived with the same TrimEnd step used
            // elsewhere, then Game/config is appended.
            string gameRootDir = Path.GetDirectoryName(rootDir.TrimEnd(Path.DirectorySeparatorChar));
            string gameConfigDir = Path.Combine(gameRootDir, "Game", "config");
            int localVer = VersionHelper.GetLocalVersion(GameType.Game);
            string localDetailFile = Path.Combine(gameConfigDir, $"game_{localVer}.json");
            // The manifest file name is tied to the stored game version, so a version with no
            // matching file reads as no manifest.
            return !File.Exists(localDetailFile) ? null : File.ReadAllText(localDetailFile);
        }
        
        
         private void ReSaveGameConfig()
         {
             string rootDir = AppDomain.CurrentDomain.BaseDirectory;
             string gameRootDir = Path.GetDirectoryName(rootDir.TrimEnd(Path.DirectorySeparatorChar));
             string gameConfigDir = Path.Combine(gameRootDir, "Game", "config");
             // config may not exist in a freshly built Game folder, so it is created before
             // writing.
             Directory.CreateDirectory(gameConfigDir);
             
             // 清理旧版本 JSON 文件
             try
             {
                 // Every older game_*.json is removed, so only one manifest remains after the new
                 // one is written.
                 string[] oldJsonFiles = Directory.GetFiles(gameConfigDir, "game_*.json");
                 foreach (string oldFile in oldJsonFiles)
                 {
                     File.Delete(oldFile);
                 }
             }
             catch (Exception)
             {
                 // 清理失败不影响主流程
             }
             
             string newFilePath = Path.Combine(gameConfigDir, $"game_{RemoteGameVer}.json");
             // The remote detail text becomes the local manifest that later comparisons read.
             File.WriteAllText(newFilePath, this.remoteGameResDetail);
             // The version is saved before the mark, because SaveGameVerifiedMark reads the stored
             // version and IsGameVerified needs the two to match.
             VersionHelper.SaveLocalVersion(GameType.Game, RemoteGameVer);
             
             // 保存验证标记文件
             SaveGameVerifiedMark();
         }
         
         /// <summary>
         /// 获取验证标记文件路径
         /// </summary>
         private string GetVerifiedMarkPath()
         {
             string rootDir = AppDomain.CurrentDomain.BaseDirectory;
             string gameRootDir = Path.GetDirectoryName(rootDir.TrimEnd(Path.DirectorySeparatorChar));
             string gameConfigDir = Path.Combine(gameRootDir, "Game", "config");
             // The mark lives inside Game/config, so deleting the Game folder also removes it.
             return Path.Combine(gameConfigDir, "verified.mark");
         }
         
         /// <summary>
         /// 保存游戏验证标记（MD5校验通过后调用）
         /// </summary>
         private void SaveGameVerifiedMark()
         {
             try
             {
                 string markPath = GetVerifiedMarkPath();
                 int localVer = VersionHelper.GetLocalVersion(GameType.Game);
                 // The content is "<version>|<unix seconds>". Only the version part is read back
                 // by IsGameVerified.
                 string markContent = $"{localVer}|{DateTimeOffset.UtcNow.ToUnixTimeSeconds()}";
                 // A write failure is only logged, so the next StartGame will offer a reinstall.
                 File.WriteAllText(markPath, markContent);
                 Log($"游戏验证标记已保存: version={localVer}");
             }
             catch (Exception ex)
             {
                 Log($"保存验证标记失败: {ex.Message}");
             }
         }
         
         /// <summary>
         /// 检查游戏是否已验证通过
         /// </summary>
         private bool IsGameVerified()
         {
             try
             {
                 string markPath = GetVerifiedMarkPath();
                 
                 if (!File.Exists(markPath))
                 {
                     Log("验证标记文件不存在");
                     return false;
                 }
                 
                 // Only the text before the first '|' is used. A mark that is empty or not numeric
                 // throws in int.Parse and is treated as unverified by the catch.
                 string[] markParts = File.ReadAllText(markPath).Split('|');
                 if (markParts.Length < 1)
                 {
                     Log("验证标记格式无效");
                     return false;
                 }
                 
                 int markedVersion = int.Parse(markParts[0]);
                 int localVer = VersionHelper.GetLocalVersion(GameType.Game);
                 
                 // 验证版本是否匹配
                 if (markedVersion != localVer)
                 {
                     Log($"验证标记版本不匹配: marked={markedVersion}, current={localVer}");
                     return false;
                 }
                 
                 // 验证游戏文件夹是否存在
                 string rootDir = AppDomain.CurrentDomain.BaseDirectory;
                 string gameRootDir = Path.GetFullPath(Path.Combine(rootDir, "..", "Game"));
                 string gameExePath = Path.Combine(gameRootDir, "Survival.exe");
                 
                 if (!Directory.Exists(gameRootDir))
                 {
                     Log("游戏目录不存在");
                     return false;
                 }
                 
                 // The executable must be present even when the mark and version agree.
                 if (!File.Exists(gameExePath))
                 {
                     Log("游戏主程序不存在");
                     return false;
                 }
                 
                 Log($"游戏验证标记有效: version={localVer}");
                 return true;
             }
             catch (Exception ex)
             {
                 Log($"检查验证标记失败: {ex.Message}");
                 // Any exception, including a parse error, counts as unverified.
                 return false;
             }
         }
         
         /// <summary>
         /// 清除游戏验证标记（修复游戏时调用）
         /// </summary>
         private void ClearGameVerifiedMark()
         {
             try
             {
                 string markPath = GetVerifiedMarkPath();
                 if (File.Exists(markPath))
                 {
                     // Deleting the mark makes IsGameVerified return false until ReSaveGameConfig
                     // writes it again after a rebuild.
                     File.Delete(markPath);
                     Log("验证标记已清除");
                 }
             }
             catch (Exception ex)
             {
                 Log($"清除验证标记失败: {ex.Message}");
             }
         }
         
         /// <summary>
         /// 格式化文件大小显示
         /// </summary>
         private string FormatFileSize(long bytes)
         {
             // 处理负数（虽然不应该出现）
             if (bytes < 0)
                 bytes = 0;
             
             // 处理 0 字节情况
             if (bytes == 0)
                 return "0.00 B";
             
             // The value is divided by 1024 until it drops below 1024 or the largest unit is
             // reached. For example, 1536 bytes gives 1.5, shown as "1.50 KB", and 5,242,880 bytes
             // gives "5.00 MB".
             string[] sizes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
             int order = 0;
             double size = bytes;
             
             // 持续除以 1024，直到找到合适的单位
             while (size >= 1024 && order < sizes.Length - 1)
             {
                 order++;
                 size /= 1024;
             }
             
             // The value is always shown with two decimals, using the current culture's decimal
             // separator.
             return string.Format("{0:0.00} {1}", size, sizes[order]);
         }
    }
}
