-- Sample data for the stand-in SQL Server; the games are served by the game web site stand-in.
INSERT INTO [Flash_Type] ([TypeID], [TypeName]) VALUES (1, '益智游戏');
INSERT INTO [Flash_Type] ([TypeID], [TypeName]) VALUES (2, '动作游戏');
INSERT INTO [Flash_Lists] ([FlashID], [Title], [TypeID], [LinkUrl], [Introduce], [Operate], [Hit])
VALUES (1, '连连看', 1, 'http://127.0.0.1/games/1.swf', '把相同的图案连在一起消除。', '鼠标点击两个相同的图案。', 5);
INSERT INTO [Flash_Lists] ([FlashID], [Title], [TypeID], [LinkUrl], [Introduce], [Operate], [Hit])
VALUES (2, '俄罗斯方块经典版之无尽挑战模式', 1, 'http://127.0.0.1/games/2.swf', '排满一行即可消除。', '方向键移动和旋转方块。', 9);
INSERT INTO [Flash_Lists] ([FlashID], [Title], [TypeID], [LinkUrl], [Introduce], [Operate], [Hit])
VALUES (3, '小小赛车', 2, 'http://127.0.0.1/games/3.swf', '在赛道上超过所有对手。', '方向键控制赛车。', 0);
