// ZentaDex_Resource: the text resource of 011_ZentaDex that this part reads under its own name (one copy).
global using ZentaDex_Resource = ZentaDex.ZentaDex_Resource;
