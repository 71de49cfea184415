/*
 * Builds a resolution dropdown from the screen's reported resolutions, applies the chosen size and
 * stores it in PlayerPrefs, and restores a saved window mode and resolution once after a delay.
 * ResolutionList and the dropdown options are filled together, so a dropdown index selects the
 * matching ResolutionList entry. Option.Instance.ResolutionINT holds that selected index and is
 * kept in step with the dropdown. Start must run Resolutionset before it sets the dropdown value
 * or starts StartCD, since both read the filled list.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class STConfig : MonoBehaviour
{
    public struct ResolutionOption
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// Entry i here matches dropdown option i, so the dropdown index can be used directly as a list
    /// index.
    /// </summary>
    private List<ResolutionOption> ResolutionList = new List<ResolutionOption>();
    public TMP_Dropdown resDropdown;
    public int refreshRate;

    /// <summary>
    /// Set only at the end of Resolutionset; until then OnResolutionChanged ignores every call,
    /// because its index would not yet match ResolutionList.
    /// </summary>
    private bool isInitialized = false;

    private void Awake()
    {
    }

    private void Start()
    {
        // 해상도 목록 가져오기 및 드롭다운에 등록
        Resolutionset();
        resDropdown.value = Option.Instance.ResolutionINT;

        // Restores the saved window mode and size after a one-second wait.
        StartCoroutine(StartCD(1.0f));
    }

    private void Update()
    {
        
    }

    private void Resolutionset()
    {
        // 지원하지 않는 해상도 
        List<string> nonSupportedResolutions = new List<string>
        {
            "1152 x 864",
            "1280 x 768",
            "1280 x 960",
            "1280 x 1024",
            "1360 x 850",
            "1366 x 768",
            "1600 x 1200",
            "1600 x 1024",
            "1680 x 1050",
            "1440 x 1080",
            "2048 x 1536",
            "1920 x 1440",
            "1176 x 664",
            "1400 x 1050",
            "1792 x 1344",
            "2560 x 1600",
            "1920 x 1200",
            "2560 x 1080",
            "3440 x 1440",
            "3840 x 1080",
            "3840 x 1600",
            "5120 x 1440"
        };

        // Screen.resolutions can list the same size several times with different refresh rates;
        // the HashSet below keeps only the first.
        Resolution[] screenres = Screen.resolutions;
        List<string> options = new List<string>();
        ResolutionList.Clear();

        HashSet<string> uniqueResolutions = new HashSet<string>();

        for (int i = 0; i < screenres.Length; i++)
        {
            int width = screenres[i].width;
            int height = screenres[i].height;

            string resString = $"{width} x {height}";

            // 지원하지 않는 해상도 거르기
            if (nonSupportedResolutions.Contains(resString))
                continue;

            // 최소 해상도 필터
            if (width < 1080 || height < 720)
                continue;

            if (uniqueResolutions.Contains(resString))
                continue;

            uniqueResolutions.Add(resString);

            // The list and the option strings are added in the same step, which keeps their
            // indices aligned.
            ResolutionList.Add(new ResolutionOption { width = width, height = height });
            options.Add(resString);
        }

        resDropdown.ClearOptions();
        resDropdown.AddOptions(options);
        resDropdown.RefreshShownValue();

        // 저장된 해상도 값이 없다면 마지막(가장 큰) 해상도로 강제 설정
        if (!PlayerPrefs.HasKey("SavedResHeight") && !PlayerPrefs.HasKey("SavedResWidth") && ResolutionList.Count > 0)
        {
            // With three listed sizes, lastIndex is 2. ApplyResolution saves both keys, so this
            // branch does not run again on later launches.
            int lastIndex = ResolutionList.Count - 1;

            ApplyResolution(lastIndex);             // 해상도 적용
            Option.Instance.ResolutionINT = lastIndex;
            resDropdown.value = lastIndex;          // UI 반영
            resDropdown.RefreshShownValue();        // UI 업데이트
        }

        isInitialized = true;
    }


    /// <summary>
    /// Writes the index back to the dropdown and to Option, so both agree with the size that was
    /// applied.
    /// </summary>
    public void OnResolutionChanged(int index)
    {
        if (!isInitialized)
        {
            return;
        }

        
        ApplyResolution(index);
        resDropdown.value = index;
        Option.Instance.ResolutionINT = index;
    }

    private void ApplyResolution(int index)
    {
        Debug.Log($"Apply Index = {index}");

        // An out-of-range index does nothing.
        if (index < 0 || index >= ResolutionList.Count)
            return;

        ResolutionOption option = ResolutionList[index];
        // The current fullScreenMode is passed through, so only the size changes.
        Screen.SetResolution(option.width, option.height, Screen.fullScreenMode);

        // VSync 설정
        if (PlayerPrefs.HasKey("SavedVSync"))
            QualitySettings.vSyncCount = PlayerPrefs.GetInt("SavedVSync");

        // 프레임 제한 설정
        if (PlayerPrefs.HasKey("SavedFPS"))
            Application.targetFrameRate = PlayerPrefs.GetInt("SavedFPS");

        // Saves the width and height rather than the index, so StartCD can look the size up again
        // even if the filtered list changes.
        PlayerPrefs.SetInt("SavedResWidth", option.width);
        PlayerPrefs.SetInt("SavedResHeight", option.height);

        Debug.Log($"Applying Resolution → Width: {option.width}, Height: {option.height}");

        PlayerPrefs.Save(); // 필요 시 저장
    }


    IEnumerator StartCD(float duration)
    {
        // isInitializedct is set at the end of this coroutine, so the restore runs only once while
        // the same Option.Instance lives.
        if (Option.Instance.isInitializedct)
            yield break;

        yield return new WaitForSeconds(duration);

        int targetIndex = Option.Instance.ResolutionINT;

        // 창모드 복원
        if (PlayerPrefs.HasKey("SavedWindowMode"))
        {
            FullScreenMode savedMode = (FullScreenMode)PlayerPrefs.GetInt("SavedWindowMode");
            Screen.fullScreenMode = savedMode;
            // Waits one frame after changing the mode before the resolution lookup continues.
            yield return null;
        }

        // 저장된 해상도 찾기
        if (PlayerPrefs.HasKey("SavedResWidth") && PlayerPrefs.HasKey("SavedResHeight"))
        {
            int savedWidth = PlayerPrefs.GetInt("SavedResWidth");
            int savedHeight = PlayerPrefs.GetInt("SavedResHeight");

            for (int i = 0; i < ResolutionList.Count; i++)
            {
                // Both width and height must match. For example, a saved 1920 x 1080 selects the
                // index of that entry.
                if (ResolutionList[i].width == savedWidth && ResolutionList[i].height == savedHeight)
                {
                    targetIndex = i;
                    resDropdown.value = targetIndex;
                    break;
                }
            }
        }


        // UI 적용
        if (resDropdown != null)
        {
            // If the saved size was filtered out or is no longer listed, targetIndex stays the
            // current choice, so nothing else is applied or saved.
            resDropdown.value = targetIndex;
            Option.Instance.ResolutionINT = targetIndex;
            resDropdown.RefreshShownValue();
        }
        else
        {
            Debug.LogWarning("resDropdown is null, skipped UI update.");
        }

        Option.Instance.isInitializedct = true;
        yield break;
    }
}
