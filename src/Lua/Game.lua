-- The Game module that the C# code calls through Util.CallMethod.
Game = {}

local strings = {
  ok = "OK",
  cancel = "Cancel",
  loading = "Loading...",
  net_error = "Network error",
}

-- The text for key; no value at all for an unknown key, so LangUtils leaves its label.
function Game.GetLangValue(key)
  local text = strings[key]
  if text ~= nil then
    return text
  end
end

function Game.OnNetError(code)
  print(string.format("Game.OnNetError: %d (%s)", code, strings.net_error))
end
